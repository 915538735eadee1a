/*
 * Wraps a Point's coordinates so they compare in reading order: Y first, and X only on a tie, so
 * (100,5) < (0,6). Equality and the hash use both coordinates.
 */
using System.Drawing;

namespace jalsaRen.Core.GUI.Printing
{
	public class FormPoint
	{
		private int _x;
		private int _y;

		public FormPoint(Point point)
		{
			_x = point.X;
			_y = point.Y;
		}
		
		public override int GetHashCode()
		{
			// Equal points always hash alike, but distinct points can collide. For example, (1,0)
			// and (0,10000) both give 10000.
			return (_x * 10000 + _y).GetHashCode();
		}

		public static bool operator >(FormPoint p1, FormPoint p2)
		{
			if (p1._y > p2._y) return true;
			if (p1._y < p2._y) return false;
			if ((p1._y == p2._y) && (p1._x > p2._x)) return true;
			return false;
		}
		public static bool operator <(FormPoint p1, FormPoint p2)
		{
			if (p1._y < p2._y) return true;
			if (p1._y > p2._y) return false;
			if ((p1._y == p2._y) && (p1._x < p2._x)) return true;
			return false;
		}
		public static bool operator ==(FormPoint p1, FormPoint p2)
		{
			if ((p1._y == p2._y) && (p1._x == p2._x)) return true;
			return false;
		}
		public static bool operator !=(FormPoint p1, FormPoint p2)
		{
			if ((p1._y != p2._y) || (p1._x != p2._x)) return true;
			return false;
		}
		public override bool Equals(object o)
		{
			if (!(o is FormPoint)) return false;
			if ((_y == ((FormPoint)o)._y) && (_x == ((FormPoint)o)._x)) return true;
			return false;
		}
	}
}
