// Stands in for the Unity engine: Transform, the hierarchy with local and world placement.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				// Keeps the world position, rotation and scale, as Unity does.
				if( value == m_parent ) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if( m_parent != null ) m_parent.m_children.Remove( this );
				m_parent = value;
				if( value != null ) value.m_children.Add( this );
				position = pos;
				rotation = rot;
				Vector3 ps = value != null ? value.lossyScale : Vector3.one;
				localScale = new Vector3( scale.x / ps.x, scale.y / ps.y, scale.z / ps.z );
			}
		}
		public Transform root { get { return m_parent != null ? m_parent.root : this; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild( int index ) { return m_children[index]; }
		/// <summary>
		/// Direct children only, by whole name; Unity's lookup also takes a path such as
		/// "Arm/Hand".
		/// </summary>
		public Transform FindChild( string name )
		{
			foreach( Transform t in m_children )
				if( t.name == name ) return t;
			return null;
		}

		public Vector3 position
		{
			get { return m_parent != null ? m_parent.TransformPoint( localPosition ) : localPosition; }
			set { localPosition = m_parent != null ? m_parent.InverseTransformPoint( value ) : value; }
		}
		public Quaternion rotation
		{
			get { return m_parent != null ? m_parent.rotation * localRotation : localRotation; }
			set { localRotation = m_parent != null ? Quaternion.Inverse( m_parent.rotation ) * value : value; }
		}
		public Vector3 lossyScale { get { return m_parent != null ? Vector3.Scale( m_parent.lossyScale, localScale ) : localScale; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate( Vector3 axis, float angle ) { localRotation = localRotation * Quaternion.AngleAxis( angle, axis ); }

		public Vector3 TransformPoint( Vector3 p )
		{
			p = localRotation * Vector3.Scale( localScale, p ) + localPosition;
			return m_parent != null ? m_parent.TransformPoint( p ) : p;
		}
		public Vector3 InverseTransformPoint( Vector3 p )
		{
			if( m_parent != null ) p = m_parent.InverseTransformPoint( p );
			p = Quaternion.Inverse( localRotation ) * ( p - localPosition );
			return new Vector3( p.x / localScale.x, p.y / localScale.y, p.z / localScale.z );
		}
	}
}
