/*
 * Lists the controls of a form, and walks a control collection in reading order: rows from top to
 * bottom, then left to right within a row. The FormControlsSorter constructor calls
 * GetControlsFrom on the form and then drops from Controls every control held in _controlsTemp.
 * FormControlCollection hands out a FormControlCollectionEnumerator. On each MoveNext, that
 * enumerator scans the whole collection for the next control by location, using the FormPoint
 * comparison operators. It remembers the last point returned and the indices already returned, so
 * controls that share a location each come out once, in index order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace jalsaRen.StandardEdition.Printing
{
    partial class FormControlsSorter
    {
        private List<Control> _controls = new List<Control>();
        public List<Control> Controls
        {
            get 
            {
                return _controls; 
            }
        }

        private List<Control> _controlsTemp= new List<Control>();

        public FormControlsSorter(Form form)
        {
            GetControlsFrom(form);
            foreach(Control o in _controlsTemp)
            {
                // Each removal takes out the first matching reference that Controls holds.
                _controls.Remove(o);
            }
        }
    }

    public class FormControlCollection : System.Collections.IEnumerable
    {
        private System.Windows.Forms.Control.ControlCollection _controls;
        
        public FormControlCollection(System.Windows.Forms.Control.ControlCollection controls)
        {
            _controls = controls;
        }
        
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new FormControlCollectionEnumerator(_controls);
        }
    }

    public class FormControlCollectionEnumerator : System.Collections.IEnumerator
    {
        private System.Windows.Forms.Control.ControlCollection _controls;
        private System.Collections.ArrayList _shownControls;

        /// <summary>
        /// Index of the control that Current returns; -1 before the first MoveNext and after the
        /// last.
        /// </summary>
        private int _controlId = -1;

        // current point
        private FormPoint _currentPoint = new FormPoint(new Point(0,0));

        // ctors
        public FormControlCollectionEnumerator(System.Windows.Forms.Control.ControlCollection controls)
        {
            _controls = controls;

            _controlId = -1;
            _shownControls = new System.Collections.ArrayList();
        }

        // methods
        public bool MoveNext()
        {
            // FindNextControl returns -1 once no control is left, which ends the enumeration.
            _controlId = FindNextControl();
            return (_controlId == -1) ? false : true;
        }

        public void Reset()
        {
            // Both the point and the list of returned indices must be cleared, or a second pass
            // would skip controls that were already shown.
            _currentPoint = new FormPoint(new Point(0,0));
            _controlId = -1;
            _shownControls = new System.Collections.ArrayList();
        }

        // properties
        public object Current
        {
            get
            {
                try
                {
                    // An IndexOutOfRangeException from the indexer becomes
                    // InvalidOperationException, the exception IEnumerator.Current uses when it is
                    // not on an element.
                    return _controls[_controlId];
                }
                catch (IndexOutOfRangeException)
                {
                    throw new InvalidOperationException();
                }
            }
        }

        // privates
        private int FindNextControl()
        {
            // Each call scans every control, so a full enumeration costs about n squared location
            // comparisons.
            int index = -1;
            FormPoint min = new FormPoint(new Point(int.MaxValue, int.MaxValue));

            for(int i = 0; i < _controls.Count; i++)
            {
                FormPoint p = new FormPoint(_controls[i].Location);

                // A control at exactly the last point returned comes before any later point, so
                // ties at one location are served before moving on. Example: A(0,0), B(10,0) and
                // C(10,0) come out as A, B, C, and then -1.
                if (p == _currentPoint)
                {
                    if (_shownControls.Contains(i))
                    {
                        continue;
                    }

                    min = p;
                    index = i;
                    break;
                }

                // Otherwise keep the smallest point strictly after the current one; a later
                // control at the same point does not replace the first, because the test is
                // strict.
                if (p < min && p > _currentPoint)
                {
                    min = p;
                    index = i;
                }
            }
  
            // When nothing is found, -1 is added and the current point jumps to (MaxValue,
            // MaxValue), so later calls also return -1 until Reset.
            _shownControls.Add(index);
            _currentPoint = min;

            return index;
            
        }
    }

    /// <summary>
    /// Location value ordered by Y first and then by X, matching the order of text lines. The
    /// operators read the fields of both operands directly, so neither may be null.
    /// </summary>
    public class FormPoint
    {
        private int _x;
        private int _y;

        // ctors
        public FormPoint(Point point)
        {
            _x = point.X;
            _y = point.Y;
        }

       // operators
        public static bool operator > (FormPoint p1, FormPoint p2)
        {
            // For p1 > p2, a lower point (larger Y) always wins, and X decides only within the
            // same row. Example: (5,20) > (90,10) is true.
            if (p1._y > p2._y )
            {
                return true;
            }
            if (p1._y < p2._y )
            {
                return false;
            }
            if (p1._y == p2._y && p1._x > p2._x)
            {
                return true;
            }
            return false;
        }

        public static bool operator < (FormPoint p1, FormPoint p2)
        {
            if (p1._y < p2._y )
            {
                return true;
            }
            if (p1._y > p2._y)
            {
                return false;
            }
            if (p1._y == p2._y && p1._x < p2._x)
            {
                return true;
            }
            return false;
        }

        public static bool operator == (FormPoint p1, FormPoint p2)
        {
            if (p1._y == p2._y && p1._x == p2._x)
            {
                return true;
            }      
            return false;
        }


        public static bool operator != (FormPoint p1, FormPoint p2)
        {
            if (p1._y != p2._y || p1._x != p2._x)
            {
                return true;
            }      
            return false;
        }

        // methods
        public override int GetHashCode()
        {
            // Example: (3,5) hashes from 30005. Points that are equal give equal hashes, as Equals
            // requires.
            return (this._x * 10000 + this._y).GetHashCode();
        }

        /// <summary>
        /// Agrees with ==: true only for another FormPoint with the same X and Y.
        /// </summary>
        public override bool Equals(object o)
        {
            if (!(o is FormPoint)) 
            {
                return false; 
            }
            if (this._y == ((FormPoint)o)._y && this._x == ((FormPoint)o)._x)
            {
                return true;
            }
            return false;
        }

    }
}
