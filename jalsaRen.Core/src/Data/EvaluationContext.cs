/*
 * Carries the nullable items an evaluation may refer to: the container, the item itself, its
 * superior item and the user.
 */
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	public class EvaluationContext
	{
		public OutlookItem? ContainerItem { get; set; }
		public OutlookItem? Item { get; set; }
		public OutlookItem? SuperiorItem { get; set; }
		public OutlookItem? User { get; set; }
	}
}
