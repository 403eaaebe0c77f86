/*
 * Keeps a list of named obstacle placements, each with an integer position and rotation, filled
 * from the constructor's arguments in the order given.
 */
using System.Collections.Generic;

class ObstacleMap {
	public class Item {
		public string name;
		public int posX;
		public int posY;
		public int rot;

		public Item( string name, int posX, int posY, int rot ) {
			this.name = name;
			this.posX = posX;
			this.posY = posY;
			this.rot = rot;
		}
	}

	public List<Item> items = new List<Item>();

	public ObstacleMap( params Item[] list ) {
		for( int i = 0; i < list.Length; i++ ) {
			items.Add( list[i] );
		}
	}
}
