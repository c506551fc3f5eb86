// Stands in for the Unity engine: its vector, rotation, matrix, colour and maths types.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180.0f;
		public const float Rad2Deg = 180.0f / PI;

		public static float Abs( float f ) { return Math.Abs( f ); }
		public static float Sqrt( float f ) { return (float)Math.Sqrt( f ); }
		public static float Pow( float f, float p ) { return (float)Math.Pow( f, p ); }
		public static float Log10( float f ) { return (float)Math.Log10( f ); }
		public static float Round( float f ) { return (float)Math.Round( f, MidpointRounding.ToEven ); }
		public static float Sin( float f ) { return (float)Math.Sin( f ); }
		public static float Cos( float f ) { return (float)Math.Cos( f ); }
		public static float Acos( float f ) { return (float)Math.Acos( f ); }
		public static float Atan2( float y, float x ) { return (float)Math.Atan2( y, x ); }
		public static float Min( float a, float b ) { return a < b ? a : b; }
		public static float Max( float a, float b ) { return a > b ? a : b; }
		public static int Max( int a, int b ) { return a > b ? a : b; }
		public static float Sign( float f ) { return f >= 0.0f ? 1.0f : -1.0f; }
		public static int RoundToInt( float f ) { return (int)Math.Round( f, MidpointRounding.ToEven ); }
		public static float Clamp01( float f ) { return Clamp( f, 0.0f, 1.0f ); }
		public static float Clamp( float f, float min, float max ) { return f < min ? min : ( f > max ? max : f ); }
		public static int Clamp( int i, int min, int max ) { return i < min ? min : ( i > max ? max : i ); }
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Clamp01( t ); }
		public static float MoveTowards( float a, float b, float maxDelta ) { return Abs( b - a ) <= maxDelta ? b : a + Sign( b - a ) * maxDelta; }
	}

	public static class Random
	{
		/// <summary>
		/// NextDouble stays below 1, so the float Range here never returns max itself, though
		/// Unity's can.
		/// </summary>
		static System.Random s_random = new System.Random();

		// Floats: min and max both inclusive; ints: max exclusive.
		public static float Range( float min, float max ) { return min + (float)s_random.NextDouble() * ( max - min ); }
		public static int Range( int min, int max ) { return max <= min ? min : s_random.Next( min, max ); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2( float x, float y ) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2( 0, 0 ); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return Mathf.Sqrt( sqrMagnitude ); } }
		public static float Dot( Vector2 a, Vector2 b ) { return a.x * b.x + a.y * b.y; }

		public static Vector2 operator +( Vector2 a, Vector2 b ) { return new Vector2( a.x + b.x, a.y + b.y ); }
		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.x - b.x, a.y - b.y ); }
		public static Vector2 operator *( Vector2 a, float d ) { return new Vector2( a.x * d, a.y * d ); }
		public static Vector2 operator *( float d, Vector2 a ) { return new Vector2( a.x * d, a.y * d ); }
		public static bool operator ==( Vector2 a, Vector2 b ) { return ( a - b ).sqrMagnitude < 1e-10f; }
		public static bool operator !=( Vector2 a, Vector2 b ) { return !( a == b ); }
		public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0 ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
		/// <summary>
		/// Equals takes the == tolerance here, while Unity's Equals compares each component
		/// exactly; two vectors a hair apart are equal here and not in Unity.
		/// </summary>
		public override bool Equals( object o ) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ ( y.GetHashCode() << 2 ); }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1})", x, y ); }
	}

	public struct Vector3
	{
		public const float kEpsilon = 1e-5f;
		public float x, y, z;

		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public Vector3( float x, float y ) { this.x = x; this.y = y; z = 0; }

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 down { get { return new Vector3( 0, -1, 0 ); } }
		public static Vector3 forward { get { return new Vector3( 0, 0, 1 ); } }
		public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt( sqrMagnitude ); } }
		public Vector3 normalized { get { float m = magnitude; return m > kEpsilon ? this / m : zero; } }
		public void Normalize() { this = normalized; }

		public static float Dot( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross( Vector3 a, Vector3 b ) { return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x ); }
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { t = Mathf.Clamp01( t ); return a + ( b - a ) * t; }
		public static Vector3 Reflect( Vector3 dir, Vector3 normal ) { return dir - 2.0f * Dot( dir, normal ) * normal; }
		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		public static Vector3 Min( Vector3 a, Vector3 b ) { return new Vector3( Mathf.Min( a.x, b.x ), Mathf.Min( a.y, b.y ), Mathf.Min( a.z, b.z ) ); }
		public static Vector3 Max( Vector3 a, Vector3 b ) { return new Vector3( Mathf.Max( a.x, b.x ), Mathf.Max( a.y, b.y ), Mathf.Max( a.z, b.z ) ); }

		// Degrees between the two directions.
		public static float Angle( Vector3 a, Vector3 b )
		{
			float d = Mathf.Sqrt( a.sqrMagnitude * b.sqrMagnitude );
			return d < 1e-15f ? 0.0f : Mathf.Acos( Mathf.Clamp( Dot( a, b ) / d, -1.0f, 1.0f ) ) * Mathf.Rad2Deg;
		}

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		// As Unity: equal when closer than its small tolerance.
		public static bool operator ==( Vector3 a, Vector3 b ) { return ( a - b ).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }
		/// <summary>
		/// Same tolerance in Equals as in ==, where Unity's Equals is exact.
		/// </summary>
		public override bool Equals( object o ) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ ( y.GetHashCode() << 2 ) ^ ( z.GetHashCode() >> 2 ); }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1}, {2:F1})", x, y, z ); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		public static Quaternion AngleAxis( float angle, Vector3 axis )
		{
			axis = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin( h );
			return new Quaternion( axis.x * s, axis.y * s, axis.z * s, Mathf.Cos( h ) );
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler( float x, float y, float z )
		{
			return AngleAxis( y, Vector3.up ) * AngleAxis( x, Vector3.right ) * AngleAxis( z, Vector3.forward );
		}

		public static Quaternion Euler( Vector3 e ) { return Euler( e.x, e.y, e.z ); }

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
				float sx = Mathf.Clamp( -f.y, -1.0f, 1.0f );
				float ex = (float)Math.Asin( sx ) * Mathf.Rad2Deg, ey, ez;
				if( Mathf.Abs( sx ) < 0.9999f )
				{
					ey = Mathf.Atan2( f.x, f.z ) * Mathf.Rad2Deg;
					ez = Mathf.Atan2( r.y, u.y ) * Mathf.Rad2Deg;
				}
				else
				{
					ey = Mathf.Atan2( -r.z, r.x ) * Mathf.Rad2Deg;
					ez = 0.0f;
				}
				return new Vector3( Wrap( ex ), Wrap( ey ), Wrap( ez ) );
			}
			set { this = Euler( value ); }
		}

		static float Wrap( float a ) { a %= 360.0f; return a < 0.0f ? a + 360.0f : a; }

		public static Quaternion LookRotation( Vector3 forward ) { return LookRotation( forward, Vector3.up ); }

		public static Quaternion LookRotation( Vector3 forward, Vector3 up )
		{
			forward = forward.normalized;
			// A zero direction gives identity here without the message Unity logs for it.
			if( forward.sqrMagnitude < 1e-10f )
			{
				return identity;
			}
			Vector3 right = Vector3.Cross( up, forward ).normalized;
			if( right.sqrMagnitude < 1e-10f )
			{
				right = Vector3.Cross( Vector3.forward, forward ).normalized;
			}
			Vector3 u = Vector3.Cross( forward, right );
			float m00 = right.x, m01 = u.x, m02 = forward.x;
			float m10 = right.y, m11 = u.y, m12 = forward.y;
			float m20 = right.z, m21 = u.z, m22 = forward.z;
			float t = m00 + m11 + m22;
			Quaternion q;
			if( t > 0.0f )
			{
				float s = Mathf.Sqrt( t + 1.0f ) * 2.0f;
				q = new Quaternion( ( m21 - m12 ) / s, ( m02 - m20 ) / s, ( m10 - m01 ) / s, 0.25f * s );
			}
			else if( m00 > m11 && m00 > m22 )
			{
				float s = Mathf.Sqrt( 1.0f + m00 - m11 - m22 ) * 2.0f;
				q = new Quaternion( 0.25f * s, ( m01 + m10 ) / s, ( m02 + m20 ) / s, ( m21 - m12 ) / s );
			}
			else if( m11 > m22 )
			{
				float s = Mathf.Sqrt( 1.0f + m11 - m00 - m22 ) * 2.0f;
				q = new Quaternion( ( m01 + m10 ) / s, 0.25f * s, ( m12 + m21 ) / s, ( m02 - m20 ) / s );
			}
			else
			{
				float s = Mathf.Sqrt( 1.0f + m22 - m00 - m11 ) * 2.0f;
				q = new Quaternion( ( m02 + m20 ) / s, ( m12 + m21 ) / s, 0.25f * s, ( m10 - m01 ) / s );
			}
			return q.Normalized();
		}

		Quaternion Normalized()
		{
			float m = Mathf.Sqrt( x * x + y * y + z * z + w * w );
			return m < 1e-10f ? identity : new Quaternion( x / m, y / m, z / m, w / m );
		}

		public static float Dot( Quaternion a, Quaternion b ) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		// Degrees between the two rotations.
		public static float Angle( Quaternion a, Quaternion b )
		{
			float d = Mathf.Min( Mathf.Abs( Dot( a, b ) ), 1.0f );
			return d > 0.999999f ? 0.0f : Mathf.Acos( d ) * 2.0f * Mathf.Rad2Deg;
		}

		// Normalised linear blend, t clamped to 0..1.
		public static Quaternion Lerp( Quaternion a, Quaternion b, float t )
		{
			t = Mathf.Clamp01( t );
			if( Dot( a, b ) < 0.0f )
			{
				b = new Quaternion( -b.x, -b.y, -b.z, -b.w );
			}
			return new Quaternion( a.x + ( b.x - a.x ) * t, a.y + ( b.y - a.y ) * t, a.z + ( b.z - a.z ) * t, a.w + ( b.w - a.w ) * t ).Normalized();
		}

		public static Quaternion Inverse( Quaternion q ) { return new Quaternion( -q.x, -q.y, -q.z, q.w ); }

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Vector3 u = new Vector3( q.x, q.y, q.z );
			Vector3 t = 2.0f * Vector3.Cross( u, v );
			return v + q.w * t + Vector3.Cross( u, t );
		}

	}

	// Rotation and scale only: the one use is TRS times a direction.
	public struct Matrix4x4
	{
		Quaternion m_rotation;
		Vector3 m_scale;

		public static Matrix4x4 TRS( Vector3 pos, Quaternion q, Vector3 s )
		{
			Matrix4x4 m = new Matrix4x4();
			m.m_rotation = q;
			m.m_scale = s;
			return m;
		}

		public Vector3 MultiplyVector( Vector3 v ) { return m_rotation * Vector3.Scale( m_scale, v ); }
		// Unity multiplies through Vector4, whose w is 0 for a Vector3: a direction, not moved.
		public static Vector3 operator *( Matrix4x4 m, Vector3 v ) { return m.MultiplyVector( v ); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }
	}

	public struct Ray
	{
		Vector3 m_origin;
		Vector3 m_direction;

		public Ray( Vector3 origin, Vector3 direction ) { m_origin = origin; m_direction = direction.normalized; }

		public Vector3 origin { get { return m_origin; } set { m_origin = value; } }
		public Vector3 direction { get { return m_direction; } }
		public Vector3 GetPoint( float distance ) { return m_origin + m_direction * distance; }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds( Vector3 center, Vector3 size ) { this.center = center; extents = size * 0.5f; }

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}
}
