// Stand-in for UnityEngine.UI: Text, Image and Button hold their values; mesh effects get their base types and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine {
	public struct UIVertex {
		public Vector3 position;
		public Color color;
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour {
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class VertexHelper {
		readonly List<UIVertex> _stream = new List<UIVertex>();
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(_stream); }
		public void AddUIVertexTriangleStream(List<UIVertex> verts) { _stream.AddRange(verts); }
		public void Clear() { _stream.Clear(); }
	}

	public abstract class BaseMeshEffect : UIBehaviour {
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect {
		/// <summary>
		/// Leaves the mesh unchanged in this stub, unlike Unity's Shadow, which adds an offset copy
		/// of the vertices.
		/// </summary>
		public override void ModifyMesh(VertexHelper vh) { }
	}
}
