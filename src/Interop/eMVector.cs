using System;

namespace norraRia.easyMarker.Interop
{
	/// <summary>
	/// A 2-D vector or point, in mm or pixels depending on where it is used.
	/// </summary>
	public struct eMVector
	{
		public eMVector(double x, double y)
			: this()
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }

		public double Y { get; set; }

		public double LengthSquared
		{
			get { return X * X + Y * Y; }
		}

		public double Length
		{
			get { return Math.Sqrt(LengthSquared); }
		}

		/// <summary>
		/// Scales the vector to length 1; a zero vector stays zero.
		/// </summary>
		public void Normalize()
		{
			double length = Length;
			if (length > 0)
			{
				X /= length;
				Y /= length;
			}
		}

		public double Dot(eMVector other)
		{
			return X * other.X + Y * other.Y;
		}

		/// <summary>
		/// Z component of the 3-D cross product; positive when other lies counterclockwise.
		/// </summary>
		public double Cross(eMVector other)
		{
			return X * other.Y - Y * other.X;
		}

		public static eMVector operator +(eMVector a, eMVector b)
		{
			return new eMVector(a.X + b.X, a.Y + b.Y);
		}

		public static eMVector operator -(eMVector a, eMVector b)
		{
			return new eMVector(a.X - b.X, a.Y - b.Y);
		}

		public static eMVector operator *(eMVector v, double factor)
		{
			return new eMVector(v.X * factor, v.Y * factor);
		}

		public static eMVector operator *(double factor, eMVector v)
		{
			return v * factor;
		}
	}
}
