/*
 * Defines event-argument classes that each carry one value fixed at construction. It also defines
 * Point and Size value types with a flag that separates a default instance from one built by a
 * constructor.
 */
using System;
using UnityEngine;

namespace Bitverse.Unity.Gui {
	public class ClickEventArgs : EventArgs {
		private MouseButton _mouseButton;
		
		public ClickEventArgs(MouseButton mouseButton) {
			_mouseButton = mouseButton;
		}
		
		public MouseButton MouseButton {
			get { return _mouseButton; }
		}
	}

	public class KeyEnteredEventArgs : EventArgs {
		private object _value;
		
		public KeyEnteredEventArgs(object value) {
			_value = value;
		}
		
		public object Value {
			get { return _value; }
		}
	}
	
	public class ValueChangedEventArgs : System.EventArgs {
		private object _value;
		
		public ValueChangedEventArgs(object value) {
			_value = value;
		}
		
		public object Value {
			get { return _value; }
		}
	}

	public class SelectionChangeEventArgs : EventArgs {
		private object _value;
		
		public SelectionChangeEventArgs(object value) {
			_value = value;
		}
		
		public object Value {
			get { return _value; }
		}
	}	

	
	[Serializable]
	public struct Point {
		/// <summary>
		/// Set only by the constructor, so it is false only in default instances such as Empty;
		/// IsNothing returns its negation.
		/// </summary>
		private bool _isNothing;
		public float X, Y;
		
		public Point(float x, float y) {
			_isNothing = true;
			this.X = x;
			this.Y = y;
		}

		public static explicit operator Point(Rect val) {
			return new Point(val.x, val.y);
		}

		public override string ToString() {
			return String.Format("{0}, {1}", X, Y);
		}

		/// <summary>
		/// new Point() skips the constructor, so Empty reports IsNothing true while Zero, with
		/// equal coordinates, reports false.
		/// </summary>
		public static Point Empty {
			get { return new Point(); }
		}

		public static Point Zero {
			get { return new Point(0, 0); }
		}

		public bool IsNothing {
			get { return !_isNothing; }
		}
	}
	
	[Serializable]
	public struct Size {
		private bool _isNotEmpty;
		public float Width;
		public float Height;
		/// <summary>
		/// Never assigned, so it holds the default value: zero width and height with IsEmpty true.
		/// </summary>
		public static readonly Size Empty;
		
		public Size(float width, float height) {
			_isNotEmpty = true;
			this.Width = width;
			this.Height = height;
		}
		
		public bool IsEmpty {
			get { return !_isNotEmpty; }
		}

		public static explicit operator Size(Rect val) {
			return new Size(val.width, val.height);
		}

		public static bool operator ==(Size v1, Size v2) {
			// The flag is compared too, so Empty is not equal to new Size(0, 0).
			return (v1.Height == v2.Height) && (v1.Width == v2.Width) && (v1._isNotEmpty == v2._isNotEmpty);
		}
		
		public static bool operator !=(Size v1, Size v2) {
			return (v1.Height != v2.Height) || (v1.Width != v2.Width) || (v1._isNotEmpty != v2._isNotEmpty);
		}
		
	    public override bool Equals(object obj) {
			// The cast throws when obj is not a Size.
			return ((Size)obj).Height == this.Height && ((Size)obj).Width == this.Width && ((Size)obj)._isNotEmpty == this._isNotEmpty;
	    }

		public static bool operator <(Size v1, Size v2) {
			// True when either dimension is smaller: (2, 5) < (3, 1) holds because 2 < 3, and (2,
			// 5) > (3, 1) also holds because 5 > 1.
			return (v1.Height < v2.Height) || (v1.Width < v2.Width);
		}
		
		public static bool operator >(Size v1, Size v2) {
			return (v1.Height > v2.Height) || (v1.Width > v2.Width);
		}

		public static Size operator *(Size v1, float scale) {
			// A zero scale returns the size unchanged: (4, 6) * 0 gives (4, 6), while (4, 6) * 2
			// gives (8, 12).
			if(scale == 0)
			      return v1;
			return new Size(v1.Width*scale, v1.Height*scale);
		}

	    public override int GetHashCode() {
			return 0;
	    }

		public override string ToString() {
			return String.Format("{0}, {1}", Width, Height);
		}
	}
}
