// Stands in for the Unity engine: colliders, rigid bodies, ray casts and a plain physics step.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class PhysicMaterial : Object
	{
		public float bounciness;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 impactForceSum;
		public ContactPoint[] contacts;
	}

	// Shapes are axis-aligned in world space: rotation is ignored, lossyScale applied.
	public abstract class Collider : Component
	{
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;

		public abstract Bounds bounds { get; }
		// Where a ray from o along the unit d comes in; a ray that starts inside misses, as in Unity.
		internal abstract bool Cast( Vector3 o, Vector3 d, out float t, out Vector3 n );

		public Rigidbody attachedRigidbody
		{
			get
			{
				for( Transform t = transform; t != null; t = t.parent )
					if( t.GetComponent<Rigidbody>() != null ) return t.GetComponent<Rigidbody>();
				return null;
			}
		}

		public bool Raycast( Ray ray, out RaycastHit hit, float distance )
		{
			hit = new RaycastHit();
			float t;
			Vector3 n;
			if( !Cast( ray.origin, ray.direction, out t, out n ) || t > distance ) return false;
			hit.point = ray.GetPoint( t );
			hit.normal = n;
			hit.distance = t;
			hit.collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale( size, transform.lossyScale );
				return new Bounds( transform.position, new Vector3( Mathf.Abs( s.x ), Mathf.Abs( s.y ), Mathf.Abs( s.z ) ) );
			}
		}

		internal override bool Cast( Vector3 o, Vector3 d, out float t, out Vector3 n )
		{
			Bounds b = bounds;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z }, nn = new float[3];
			float far = float.PositiveInfinity;
			int axis = -1;
			t = float.NegativeInfinity;
			for( int i = 0; i < 3; i++ )
			{
				if( dd[i] == 0.0f )
				{
					if( oo[i] < lo[i] || oo[i] > hi[i] ) far = -1.0f;
					continue;
				}
				float a = ( lo[i] - oo[i] ) / dd[i], z = ( hi[i] - oo[i] ) / dd[i];
				if( Mathf.Min( a, z ) > t ) { t = Mathf.Min( a, z ); axis = i; }
				far = Mathf.Min( far, Mathf.Max( a, z ) );
			}
			if( axis >= 0 ) nn[axis] = -Mathf.Sign( dd[axis] );
			n = new Vector3( nn[0], nn[1], nn[2] );
			return t >= 0.0f && t <= far;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		// The radius is scaled by the largest axis.
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float d = 2.0f * radius * Mathf.Max( Mathf.Max( Mathf.Abs( s.x ), Mathf.Abs( s.y ) ), Mathf.Abs( s.z ) );
				return new Bounds( transform.position, new Vector3( d, d, d ) );
			}
		}

		internal override bool Cast( Vector3 o, Vector3 d, out float t, out Vector3 n )
		{
			Bounds b = bounds;
			Vector3 oc = o - b.center;
			float r = b.extents.x, p = Vector3.Dot( oc, d ), q = oc.sqrMagnitude - r * r, disc = p * p - q;
			t = -p - Mathf.Sqrt( Mathf.Max( disc, 0.0f ) );
			n = ( o + d * t - b.center ) / r;
			return q > 0.0f && p < 0.0f && disc >= 0.0f;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1.0f, drag;
		Vector3 m_force;

		public void AddForce( Vector3 force ) { AddForce( force, ForceMode.Force ); }
		public void AddForce( Vector3 force, ForceMode mode )
		{
			if( mode == ForceMode.Impulse ) velocity += force / mass;
			else m_force += force;
		}

		public void Sleep() { velocity = angularVelocity = Vector3.zero; }

		// Moves in steps of at most half the collider's smallest extent, so walls are not jumped.
		internal void Step( float dt, List<Collider> all, List<Rigidbody> owners )
		{
			// No gravity is added, and angularVelocity never turns the body, unlike a Unity rigid
			// body, which falls by default and spins with its angular velocity.
			velocity = ( velocity + m_force * ( dt / mass ) ) * Mathf.Max( 0.0f, 1.0f - drag * dt );
			m_force = Vector3.zero;
			Collider own = GetComponent<Collider>();
			Vector3 e = own != null ? own.bounds.extents : Vector3.zero;
			float size = Mathf.Min( Mathf.Min( e.x, e.y ), e.z ) * 0.5f;
			int steps = size > 0.0f ? (int)Mathf.Min( 50.0f, velocity.magnitude * dt / size + 1.0f ) : 1;
			for( int k = 0; k < steps; k++ )
			{
				transform.position += velocity * ( dt / steps );
				if( own == null || own.isTrigger ) continue;
				for( int i = 0; i < all.Count; i++ )
				{
					Collider c = all[i];
					Vector3 n;
					float depth;
					if( c.isTrigger || owners[i] == this || !Physics.Touch( own, c, out n, out depth ) ) continue;
					// Only this body is pushed out and bounced; the other collider's rigid body,
					// if it has one, keeps its velocity, where Unity's solver acts on both.
					transform.position += n * depth;
					float vn = Vector3.Dot( velocity, n );
					if( vn >= 0.0f ) continue;
					// Bounces with the other's material, else its own, else half the speed.
					PhysicMaterial m = c.sharedMaterial != null ? c.sharedMaterial : own.sharedMaterial;
					Vector3 dv = n * ( -( 1.0f + ( m != null ? m.bounciness : 0.5f ) ) * vn );
					velocity += dv;
					Vector3 p = Vector3.Max( c.bounds.min, Vector3.Min( own.bounds.center, c.bounds.max ) );
					// OnCollisionEnter goes to both sides on every bouncing contact, not once when
					// a touch begins as in Unity, and no OnCollisionStay or OnCollisionExit is
					// ever sent.
					Physics.Hit( own, c, dv * mass, p );
					Physics.Hit( c, own, dv * mass, p );
				}
			}
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> s_pairs = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// Without a mask every layer is hit, Ignore Raycast included, whereas Unity's default mask
		/// leaves that layer out.
		/// </summary>
		public static bool Raycast( Ray ray, float distance ) { RaycastHit hit; return Raycast( ray, out hit, distance, -1 ); }
		public static bool Raycast( Ray ray, out RaycastHit hit, float distance ) { return Raycast( ray, out hit, distance, -1 ); }
		public static bool Raycast( Ray ray, out RaycastHit hit, float distance, int layerMask )
		{
			hit = new RaycastHit();
			bool found = false;
			foreach( RaycastHit h in RaycastAll( ray, distance, layerMask ) )
			{
				if( !found || h.distance < hit.distance ) hit = h;
				found = true;
			}
			return found;
		}

		public static RaycastHit[] RaycastAll( Ray ray, float distance ) { return RaycastAll( ray, distance, -1 ); }
		// Triggers are hit too, as in Unity 3.
		public static RaycastHit[] RaycastAll( Ray ray, float distance, int layerMask )
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach( Collider c in Live() )
			{
				RaycastHit hit;
				if( ( layerMask & ( 1 << c.gameObject.layer ) ) != 0 && c.Raycast( ray, out hit, distance ) ) hits.Add( hit );
			}
			return hits.ToArray();
		}

		static List<Collider> Live()
		{
			List<Collider> all = new List<Collider>();
			foreach( Collider c in Object.FindObjectsOfType( typeof( Collider ) ) )
				all.Add( c );
			return all;
		}

		// How far a has to move along n to leave b.
		internal static bool Touch( Collider a, Collider b, out Vector3 n, out float depth )
		{
			Bounds x = a.bounds, y = b.bounds;
			Vector3 d = x.center - y.center;
			bool sa = a is SphereCollider, sb = b is SphereCollider;
			n = d.normalized;
			depth = x.extents.x + y.extents.x - d.magnitude;
			if( sa && sb ) return depth > 0.0f;
			if( sa || sb )
			{
				Bounds box = sa ? y : x, ball = sa ? x : y;
				Vector3 e = ball.center - Vector3.Max( box.min, Vector3.Min( ball.center, box.max ) );
				if( e.sqrMagnitude > 0.0f )
				{
					n = sa ? e.normalized : -e.normalized;
					depth = ball.extents.x - e.magnitude;
					return depth > 0.0f;
				}
			}
			// Boxes, or a sphere's centre inside a box: out along the axis of least overlap.
			float[] dd = { d.x, d.y, d.z }, o = { x.extents.x + y.extents.x - Mathf.Abs( d.x ), x.extents.y + y.extents.y - Mathf.Abs( d.y ), x.extents.z + y.extents.z - Mathf.Abs( d.z ) }, nn = new float[3];
			int k = o[1] < o[0] ? 1 : 0;
			if( o[2] < o[k] ) k = 2;
			nn[k] = Mathf.Sign( dd[k] );
			n = new Vector3( nn[0], nn[1], nn[2] );
			depth = o[k];
			return depth > 0.0f;
		}

		internal static void Hit( Collider self, Collider other, Vector3 impulse, Vector3 point )
		{
			Collision col = new Collision();
			col.collider = other;
			col.impactForceSum = impulse;
			col.contacts = new ContactPoint[] { new ContactPoint { point = point } };
			self.gameObject.SendMessage( "OnCollisionEnter", col, SendMessageOptions.DontRequireReceiver );
		}

		// Called by the core once per fixed step. A trigger pair needs a rigid body on one side, as in Unity;
		// a collider switched off or destroyed inside a trigger gets no exit.
		internal static void Simulate( float dt )
		{
			List<Collider> all = Live();
			List<Rigidbody> owners = all.ConvertAll( c => c.attachedRigidbody );
			foreach( Rigidbody r in Object.FindObjectsOfType( typeof( Rigidbody ) ) ) r.Step( dt, all, owners );
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for( int i = 0; i < all.Count; i++ )
			{
				for( int j = 0; all[i].isTrigger && j < all.Count; j++ )
				{
					Collider t = all[i], c = all[j];
					Vector3 n;
					float depth;
					if( i == j || ( c.isTrigger && j < i ) || owners[i] == owners[j] || !Touch( c, t, out n, out depth ) ) continue;
					(Collider, Collider) pair = t.GetInstanceID() < c.GetInstanceID() ? ( t, c ) : ( c, t );
					// Only enter and exit messages go out here; Unity also sends OnTriggerStay on
					// each step while a pair overlaps.
					if( now.Add( pair ) && !s_pairs.Contains( pair ) ) Send( "OnTriggerEnter", pair );
				}
			}
			foreach( (Collider, Collider) pair in s_pairs )
				if( !now.Contains( pair ) && all.Contains( pair.Item1 ) && all.Contains( pair.Item2 ) ) Send( "OnTriggerExit", pair );
			s_pairs = now;
		}

		static void Send( string message, (Collider, Collider) pair )
		{
			pair.Item1.gameObject.SendMessage( message, pair.Item2, SendMessageOptions.DontRequireReceiver );
			pair.Item2.gameObject.SendMessage( message, pair.Item1, SendMessageOptions.DontRequireReceiver );
		}
	}
}
