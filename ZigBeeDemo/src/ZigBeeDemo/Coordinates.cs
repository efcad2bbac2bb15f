/*
 * Mutable rectangle of position x, y and size w, h as doubles, where the public fields and the
 * properties read and write the same storage.
 */
namespace ZigBeeDemo
{
	public class Coordinates
	{
		public double _x;
		public double _y;
		public double _w;
		public double _h;

		public Coordinates(double x, double y, double w, double h)
		{
			_x = x;
			_y = y;
			_w = w;
			_h = h;
		}

		public double X
		{
			get { return _x; }
			set { _x = value; }
		}

		public double Y
		{
			get { return _y; }
			set { _y = value; }
		}

		public double W
		{
			get { return _w; }
			set { _w = value; }
		}

		public double H
		{
			get { return _h; }
			set { _h = value; }
		}
	}
}
