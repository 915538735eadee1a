/*
 * One read-only Color property, MajorColorTint, for implementers to supply.
 */
using System.Drawing;
namespace jalsaRen.Core.GUI.Common.Interfaces
{
	public interface IColorizableChildsLayoutControl
	{
		Color MajorColorTint { get; }
	}
}
