/*
 * Walks a control collection in reading order, top to bottom and then left to right by each
 * control's Location, instead of collection order. Each MoveNext runs FindNextControl, which
 * starts from the last yielded point held in _currentPoint and picks the next position.
 * _shownControls keeps the indices already yielded, so several controls sharing one location are
 * each yielded exactly once.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing;


namespace jalsaRen.Core.GUI.Printing
{
	public class FormControlCollectionEnumerator : IEnumerator
	{
        private Control.ControlCollection _controls;
		private int _controlId = -1;
		private FormPoint _currentPoint = new FormPoint(new Point(0, 0));
        private ArrayList _shownControls;

		public FormControlCollectionEnumerator(Control.ControlCollection controls)
		{
			_controls = controls;
			_controlId = -1;
			_shownControls = new ArrayList();
		}
		public bool MoveNext()
		{
			_controlId = FindNextControl();

			return _controlId != -1;
		}

		public void Reset()
		{
			_currentPoint = new FormPoint(new Point(0, 0));
			_controlId = -1;
			_shownControls = new ArrayList();
		}
		public object Current
		{
			get
			{
				try
				{ 
					return _controls[_controlId];
				}
				catch (System.IndexOutOfRangeException)
				{   
					throw new System.InvalidOperationException();
				}
			}
		}

        private int FindNextControl()
		{
			int nearestControlId = -1;
			FormPoint nearestPoint = new FormPoint(new Point(int.MaxValue, int.MaxValue));

			for (int i = 0; i < _controls.Count; i++)
			{
				FormPoint currentPoint = new FormPoint(_controls[i].Location);

				// A not-yet-shown control at the current point wins at once, which is how the
				// other controls stacked on one spot are reached.
				if (currentPoint == _currentPoint)
				{
					if (_shownControls.Contains(i))
						continue;

					nearestPoint = currentPoint;
					nearestControlId = i;
					break;
				}

				// Otherwise the code keeps the smallest point strictly after the current one. For
				// example, from (5,10), a control at (0,20) beats one at (3,30), because Y is
				// compared first.
				if (currentPoint < nearestPoint && currentPoint > _currentPoint)
				{
					nearestPoint = currentPoint;
					nearestControlId = i;
				}
			}

			_shownControls.Add(nearestControlId);
			_currentPoint = nearestPoint;
			return nearestControlId;
		}
	}
}
