/*
 * Builds the localized label and value rows shown for a unit type's stats, reading its props from
 * game.Stat and its damage against three armor classes from game.Damage.
 */
using System.Collections.Generic;

public class StatDisplay {
	public string key;
	public string val;

	public StatDisplay( string k, string v ) {
		key = k;
		val = v;
	}

	public static List<StatDisplay> Get( game.UID uid ) {
		List<StatDisplay> list = new List<StatDisplay>();
		game.Props props = game.Stat.Get( uid );
		// Enum values index the name tables directly, so table order must match the enums or a
		// wrong word or an out-of-range error results.
		list.Add( new StatDisplay( Lang.Get( "TYPE" ), Lang.Get( UNIT_TYPE_STR[(int)props._type] ) ) );
		list.Add( new StatDisplay( Lang.Get( "ATTACK TYPE" ), Lang.Get( ATTACK_TYPE_STR[(int)props._attackType] ) ) );
		list.Add( new StatDisplay( Lang.Get( "HP" ), System.Convert.ToString( props._hp ) ) );
		list.Add( new StatDisplay( Lang.Get( "DAMAGE to HUMAN" ), System.Convert.ToString( game.Damage.GetDamage( props, game.UNIT_TYPE.H ) ) ) );
		list.Add( new StatDisplay( Lang.Get( "DAMAGE to LIGHT ARMOR" ), System.Convert.ToString( game.Damage.GetDamage( props, game.UNIT_TYPE.L ) ) ) );
		list.Add( new StatDisplay( Lang.Get( "DAMAGE to HEAVY ARMOR" ), System.Convert.ToString( game.Damage.GetDamage( props, game.UNIT_TYPE.M ) ) ) );
		list.Add( new StatDisplay( Lang.Get( "SPEED" ), System.Convert.ToString( props._speed ) ) );
		// Range and radius are divided by 100 for display; range uses integer division, so 250
		// shows as 2, while a radius of 150 shows as 1.50.
		list.Add( new StatDisplay( Lang.Get( "MAX RANGE" ), System.Convert.ToString( props._maxRange / 100 ) ) );
		// Cooldown is frames divided by FPS; for example, 45 frames at 30 FPS would show 1.50
		// followed by the localized SEC.
		list.Add( new StatDisplay( Lang.Get( "COOLDOWN" ), string.Format( "{0:0.00}", props._attackCoolFrame / (float)game.CONSTANT.FPS ) + " " + Lang.Get( "SEC" ) ) );
		list.Add( new StatDisplay( Lang.Get( "RADIUS" ), string.Format( "{0:0.00}", props._radius / 100f ) ) );
		list.Add( new StatDisplay( Lang.Get( "COST" ), System.Convert.ToString( props._coin ) ) );
		list.Add( new StatDisplay( Lang.Get( "ACCURACY" ), System.Convert.ToString( props._accuracy ) + " %" ) );
		return list;
	}

	private static string[] UNIT_TYPE_STR = new string[] {
		"HUMAN",
		"LIGHT",
		"VEHICLE",
		"BUILDING",
		"AIR",
		"ETC"
	};

	private static string[] ATTACK_TYPE_STR = new string[] {
		"NONE",
		"GUN",
		"CANNON",
		"EXPLOSIVE",
		"FLAME",
		"GRENADE",
		"SNIPER"
	};
}
