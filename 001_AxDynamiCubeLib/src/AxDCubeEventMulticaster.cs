/*
 * Adapts the IDCubeEvents callback interface to the AxDCube control. Each callback packs its
 * arguments into an event object, or a new System.EventArgs when it has none, and hands it to the
 * matching Raise method on the parent, with the parent as sender. Calls are forwarded one to one,
 * in the order they arrive, and nothing is queued or filtered. Only BeforeQuery returns data to
 * its caller, by reading the event object after the raise.
 */
using System;
using DynamiCubeLib;
namespace AxDynamiCubeLib
{
	public class AxDCubeEventMulticaster : IDCubeEvents
	{
		virtual public void  BeforeQuery(ref string sql)
		{
			// The ref string goes into a mutable field so handlers can replace it, and the
			// assignment below copies their final value back. Without that copy any rewrite of the
			// query text would be dropped. If no handler reassigns e.sql, the caller gets its own
			// string back.
			IDCubeEvents_BeforeQueryEvent e = new IDCubeEvents_BeforeQueryEvent(sql);
			parent.RaiseOnBeforeQuery(parent, e);
			sql = e.sql;
		}
		virtual public void  InvalidFilter()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnInvalidFilter(parent, e);
		}
		virtual public void  LoadProgress(int recordIndex, ReturnBool cancelLoad)
		{
			// Unlike BeforeQuery, nothing is read back from e after raising, and cancelLoad
			// reaches handlers as the caller passed it.
			IDCubeEvents_LoadProgressEvent e = new IDCubeEvents_LoadProgressEvent(recordIndex, cancelLoad);
			parent.RaiseOnLoadProgress(parent, e);
		}
		virtual public void  Expand(bool isExpanding, bool isRow)
		{
			IDCubeEvents_ExpandEvent e = new IDCubeEvents_ExpandEvent(isExpanding, isRow);
			parent.RaiseOnExpand(parent, e);
		}
		virtual public void  FetchData()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnFetchData(parent, e);
		}
		virtual public void  LoadCompleted()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnLoadCompleted(parent, e);
		}
		virtual public void  Filter()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnFilter(parent, e);
		}
		virtual public void  Pivot()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnPivot(parent, e);
		}
		virtual public void  QueryCompleted()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnQueryCompleted(parent, e);
		}
		virtual public void  Error(short number, ReturnString description, int scode, System.String source, System.String helpFile, int helpContext, ReturnBool cancelDisplay)
		{
			IDCubeEvents_ErrorEvent e = new IDCubeEvents_ErrorEvent(number, description, scode, source, helpFile, helpContext, cancelDisplay);
			parent.RaiseOnError(parent, e);
		}
		virtual public void  FetchAttributes(Attrib cellAttrib)
		{
			IDCubeEvents_FetchAttributesEvent e = new IDCubeEvents_FetchAttributesEvent(cellAttrib);
			parent.RaiseOnFetchAttributes(parent, e);
		}
		virtual public void  MouseUp(short button, short shift, int x, int y)
		{
			IDCubeEvents_MouseUpEvent e = new IDCubeEvents_MouseUpEvent(button, shift, x, y);
			parent.RaiseOnMouseUpEvent(parent, e);
		}
		virtual public void  MouseMove(short button, short shift, int x, int y)
		{
			IDCubeEvents_MouseMoveEvent e = new IDCubeEvents_MouseMoveEvent(button, shift, x, y);
			parent.RaiseOnMouseMoveEvent(parent, e);
		}
		virtual public void  MouseDown(short button, short shift, int x, int y)
		{
			IDCubeEvents_MouseDownEvent e = new IDCubeEvents_MouseDownEvent(button, shift, x, y);
			parent.RaiseOnMouseDownEvent(parent, e);
		}
		virtual public void  DblClick()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnDblClick(parent, e);
		}
		virtual public void  Click()
		{
			System.EventArgs e = new System.EventArgs();
			// Click, like the mouse and key forwarders, calls a Raise method with an Event suffix,
			// RaiseOnClickEvent, while DblClick uses RaiseOnDblClick.
			parent.RaiseOnClickEvent(parent, e);
		}
		virtual public void  KeyUp(ReturnInteger keyCode, short shift)
		{
			IDCubeEvents_KeyUpEvent e = new IDCubeEvents_KeyUpEvent(keyCode, shift);
			parent.RaiseOnKeyUpEvent(parent, e);
		}
		virtual public void  KeyDown(ReturnInteger keyCode, short shift)
		{
			IDCubeEvents_KeyDownEvent e = new IDCubeEvents_KeyDownEvent(keyCode, shift);
			parent.RaiseOnKeyDownEvent(parent, e);
		}
		virtual public void  KeyPress(ReturnInteger keyAscii)
		{
			IDCubeEvents_KeyPressEvent e = new IDCubeEvents_KeyPressEvent(keyAscii);
			parent.RaiseOnKeyPressEvent(parent, e);
		}
		virtual public void  SelChange()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnSelChange(parent, e);
		}
		
		/// <summary>
		/// Sender and target for every forwarded event. It is set only by the constructor and never
		/// checked, so with a null parent each callback throws NullReferenceException.
		/// </summary>
		private AxDCube parent;
		
		public AxDCubeEventMulticaster(AxDCube parent)
		{
			this.parent = parent;
		}
	}
}
