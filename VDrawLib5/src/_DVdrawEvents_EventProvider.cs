/*
 * Bridges COM connection-point events to .NET delegates. The constructor only stores the
 * container, and Init finds the connection point lazily on the first subscription. Each
 * subscription creates a sink helper, advises it, stores its cookie and keeps it in one list
 * shared by every event kind. Each unsubscription unadvises and drops the first helper whose field
 * for that event equals the handler. When the list empties, the connection point is released and
 * both fields return to null, so the next subscription starts over; every add and remove runs
 * under a lock on the provider instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Threading;
namespace VDrawLib5
{
	/// <summary>
	/// Holds one connection to the event source for all event kinds. Its state takes one of two
	/// shapes: m_ConnectionPoint and m_aEventSinkHelpers are both null when nothing is subscribed,
	/// or both are set and the list holds one helper per live subscription. Every add and remove
	/// method keeps the two in step.
	/// </summary>
	internal sealed class _DVdrawEvents_EventProvider : _DVdrawEvents_Event, System.IDisposable
	{
		/// <summary>
		/// Set once by the constructor and never changed afterwards; Init asks it for the
		/// connection point each time one is needed.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// One entry per subscription across all event kinds, each a sink helper with a single
		/// delegate field set plus its cookie. It is null exactly when m_ConnectionPoint is null,
		/// and remove methods use that null as their nothing-subscribed test.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null until the first subscription and again after the last unsubscription releases it;
		/// add methods test this field to decide whether Init must run.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		/// <summary>
		/// Called only from add methods, with the lock held and m_ConnectionPoint null. It looks up
		/// the connection point and starts an empty list. If the lookup throws, neither field is
		/// assigned, m_ConnectionPoint stays null, and the next subscription tries Init again.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
			// Identifier of the event interface that the connection point serves, built from 16
			// raw bytes with the Guid(byte[]) constructor; changing any byte makes the lookup ask
			// for a different interface.
			System.Guid tmp = new System.Guid(new byte[]{
				0xe4,
				0xf0,
				0xea,
				0x6,
				0x91,
				0x6a,
				0xc4,
				0x4f,
				0xac,
				0x9d,
				0x9,
				0x9e,
				0xe7,
				0xe,
				0xa1,
				0xb6
			});
			// Asks the container for the connection point of that interface; a failing HRESULT
			// comes back from interop as an exception, so the assignments below never run in that
			// case.
			m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
			m_ConnectionPoint = pCP;
			// A fresh list replaces whatever was there. Nothing is lost, because Init runs only
			// when the connection point is null, and the list is null together with it.
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Subscribes handler by giving it its own sink helper on the connection point. Trace on a
		/// fresh provider: m_ConnectionPoint is null, so Init runs and creates an empty list;
		/// Advise registers the helper and returns a cookie; the helper gets the cookie and the
		/// handler, and the list count goes from 0 to 1.
		/// </summary>
		public void add_FilterReadOnlyProperty(_DVdrawEvents_FilterReadOnlyPropertyEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				// Null both before the first subscription and after the last unsubscription, so
				// this test also reconnects a provider whose connection was released.
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// Advise registers the helper with the COM source and returns a cookie naming this
				// one registration. If Advise throws, the helper never reaches the list, and the
				// finally block still releases the lock.
				m_ConnectionPoint.Advise(helper, out cookie);
				// Kept on the helper because Unadvise needs exactly this cookie to detach the same
				// sink later.
				helper.m_dwCookie = cookie;
				helper.m_FilterReadOnlyPropertyDelegate = handler;
				// Adding the same handler twice creates two helpers with two cookies, so it takes
				// two remove calls to detach both.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				// Runs even when Init or Advise throws, so a failed subscription never leaves the
				// provider locked.
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Detaches the first helper whose FilterReadOnlyProperty field equals handler, then
		/// releases the whole connection if that helper was the only one left. A handler that was
		/// never added, or a null one, matches nothing, and the call then changes no state.
		/// </summary>
		public void remove_FilterReadOnlyProperty(_DVdrawEvents_FilterReadOnlyPropertyEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				// Null before any subscription and after the connection was released, which makes
				// the call a no-op in both cases.
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					// Read before RemoveAt. The loop breaks right after removing, so this stale
					// bound is never used to index the shrunk list.
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						// The list holds helpers for every event kind, and helpers for other
						// events have this field null, so they are skipped. Delegate Equals
						// compares target and method, so a new delegate built from the same method
						// and object still matches.
						if (helper.m_FilterReadOnlyPropertyDelegate != null && helper.m_FilterReadOnlyPropertyDelegate.Equals(handler))
						{
							// Taken out of the list before Unadvise, so no later scan can find
							// this helper again.
							m_aEventSinkHelpers.RemoveAt(index);
							// Uses the cookie saved at subscribe time, so only this sink is
							// detached and every other helper stays advised.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// count is the size before removal, so 1 means the list is now empty.
							// Example: one helper is left, count is 1, RemoveAt leaves zero
							// entries, and this block releases the connection point.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Both fields go back to null together, which is the state that
								// add methods detect through m_ConnectionPoint before they call
								// Init.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Stops after the first match; when the same handler was subscribed
							// more than once, only one subscription is detached per call.
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes through a new sink helper whose only delegate set is
		/// m_SelectedGridItemChangedDelegate. Its other delegate fields are never set here, which
		/// is how remove methods for other events pass over this helper.
		/// </summary>
		public void add_SelectedGridItemChanged(_DVdrawEvents_SelectedGridItemChangedEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				// Holding the lock across this test and Init means two first subscriptions on
				// different threads cannot both run Init and overwrite each other's list.
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_SelectedGridItemChangedDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Scans the shared list for a helper whose SelectedGridItemChanged field equals handler;
		/// at most one helper is detached per call.
		/// </summary>
		public void remove_SelectedGridItemChanged(_DVdrawEvents_SelectedGridItemChangedEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					// Example: the list holds A for MouseDown and B for SelectedGridItemChanged
					// with handler h. count is 2; index 0 is skipped because its field here is
					// null; index 1 matches and is removed. count is not 1, so the connection
					// stays.
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_SelectedGridItemChangedDelegate != null && helper.m_SelectedGridItemChangedDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Same subscribe sequence as the other add methods, storing handler in
		/// m_SelectedObjectChangeDelegate after Advise has returned its cookie.
		/// </summary>
		public void add_SelectedObjectChange(_DVdrawEvents_SelectedObjectChangeEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				// The cookie is written before the helper is listed, so every listed helper
				// carries the cookie its removal will need.
				helper.m_dwCookie = cookie;
				helper.m_SelectedObjectChangeDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from SelectedObjectChange; removing a handler of this event never
		/// disturbs helpers subscribed for any other event.
		/// </summary>
		public void remove_SelectedObjectChange(_DVdrawEvents_SelectedObjectChangeEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_SelectedObjectChangeDelegate != null && helper.m_SelectedObjectChangeDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// The connection is released only when no helper of any event remains,
							// not when the last SelectedObjectChange handler goes. With one
							// KeyDown helper still listed, count here is at least 2.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds an ActionMouseDown subscription under the provider lock. Monitor.Enter(this) is the
		/// same lock every add and remove method takes, so the list and the connection point change
		/// for one caller at a time.
		/// </summary>
		public void add_ActionMouseDown(_DVdrawEvents_ActionMouseDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// Each call advises a separate sink, so N subscriptions across any events mean N
				// registrations on the same connection point.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_ActionMouseDownDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes the first helper holding an ActionMouseDown delegate equal to handler. The
		/// search runs from index 0 upward, so the oldest matching subscription is the one
		/// detached.
		/// </summary>
		public void remove_ActionMouseDown(_DVdrawEvents_ActionMouseDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_ActionMouseDownDelegate != null && helper.m_ActionMouseDownDelegate.Equals(handler))
						{
							// RemoveAt shifts later entries down, but the loop breaks right after,
							// so no entry is skipped or read twice.
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for ActionKeyDown; a null handler still gets an advised helper whose
		/// delegate field is null.
		/// </summary>
		public void add_ActionKeyDown(_DVdrawEvents_ActionKeyDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				// After a release both fields are null, so this branch also restores a connection
				// that an earlier unsubscribe closed.
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_ActionKeyDownDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from ActionKeyDown. An empty or released list makes this a no-op,
		/// and so does a handler that no helper holds.
		/// </summary>
		public void remove_ActionKeyDown(_DVdrawEvents_ActionKeyDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						// The null test comes first, so Equals is never called on an empty field;
						// it also means a sink added with a null handler can never be matched
						// here.
						if (helper.m_ActionKeyDownDelegate != null && helper.m_ActionKeyDownDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Follows the common subscribe order: ensure a connection point, advise a new helper,
		/// store the cookie and the delegate, then list the helper. The list entry comes last, so a
		/// failure at an earlier step leaves the list unchanged.
		/// </summary>
		public void add_ActionKeyPress(_DVdrawEvents_ActionKeyPressEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Only this field is set, so the helper stays tied to ActionKeyPress for its whole
				// lifetime.
				helper.m_ActionKeyPressDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Detaches one ActionKeyPress subscription per call; a handler that was added twice needs
		/// two calls.
		/// </summary>
		public void remove_ActionKeyPress(_DVdrawEvents_ActionKeyPressEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_ActionKeyPressDelegate != null && helper.m_ActionKeyPressDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Trace: two helpers are listed, both for ActionKeyPress with handler
							// h. The first call sees count 2, removes index 0 and keeps the
							// connection. The second call sees count 1, removes the last helper
							// and releases the connection.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for FigureMouseOver. The work runs inside try, so the finally block
		/// releases the lock whatever Init, Advise or the list add does.
		/// </summary>
		public void add_FigureMouseOver(_DVdrawEvents_FigureMouseOverEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				// The cookie is kept on the helper object itself rather than in a separate table,
				// so the list alone is enough for later removal.
				helper.m_dwCookie = cookie;
				helper.m_FigureMouseOverDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Finds and detaches a FigureMouseOver subscription; if several helpers hold equal
		/// delegates, the one subscribed first goes.
		/// </summary>
		public void remove_FigureMouseOver(_DVdrawEvents_FigureMouseOverEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_FigureMouseOverDelegate != null && helper.m_FigureMouseOverDelegate.Equals(handler))
						{
							// Once this step runs, no later remove call can select the same helper
							// again.
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Registers a MouseWheel handler with a fresh sink; the helper object is what the
		/// connection point holds, with the handler stored on it.
		/// </summary>
		public void add_MouseWheel(_DVdrawEvents_MouseWheelEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// m_ConnectionPoint is non-null here: either it was already set, or Init has just
				// assigned it.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_MouseWheelDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a MouseWheel handler; every other subscription, including other MouseWheel
		/// handlers, stays in place.
		/// </summary>
		public void remove_MouseWheel(_DVdrawEvents_MouseWheelEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_MouseWheelDelegate != null && helper.m_MouseWheelDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// The saved cookie tells the connection point which of its possibly
							// many sinks to drop.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for MoveGripPointsAtEx through its own advised helper and list entry.
		/// </summary>
		public void add_MoveGripPointsAtEx(_DVdrawEvents_MoveGripPointsAtExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_MoveGripPointsAtExDelegate = handler;
				// The list keeps the helper reachable, so remove methods can find its cookie
				// later.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from MoveGripPointsAtEx by delegate equality, not reference
		/// identity, so passing a newly created delegate for the same method and target works.
		/// </summary>
		public void remove_MoveGripPointsAtEx(_DVdrawEvents_MoveGripPointsAtExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_MoveGripPointsAtExDelegate != null && helper.m_MoveGripPointsAtExDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Cleared after ReleaseComObject, so no later call uses the
								// released wrapper; the next subscription gets a new one from
								// Init.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a NeedFileConvert subscription, with the whole method running under the provider
		/// lock.
		/// </summary>
		public void add_NeedFileConvert(_DVdrawEvents_NeedFileConvertEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				// Set right after Advise and before the delegate. The helper is not listed yet, so
				// no remove method can see it half-filled.
				helper.m_dwCookie = cookie;
				helper.m_NeedFileConvertDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a NeedFileConvert subscription and, if it was the provider's last helper of any
		/// kind, tears down the connection.
		/// </summary>
		public void remove_NeedFileConvert(_DVdrawEvents_NeedFileConvertEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_NeedFileConvertDelegate != null && helper.m_NeedFileConvertDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Example: helpers for NeedFileConvert and Timer are listed. count is
							// 2, so removing the NeedFileConvert helper leaves the connection open
							// for the Timer one.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes a NoFileFind handler; subscribing to several events from one client still
		/// uses one shared connection point.
		/// </summary>
		public void add_NoFileFind(_DVdrawEvents_NoFileFindEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				// Skipped when a connection point already exists, so Init runs at most once
				// between two releases.
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_NoFileFindDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes a NoFileFind handler, using the list size read at entry as the loop bound.
		/// </summary>
		public void remove_NoFileFind(_DVdrawEvents_NoFileFindEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					// A linear scan over the helpers of every event, so its cost grows with the
					// total number of subscriptions, not only the NoFileFind ones.
					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_NoFileFindDelegate != null && helper.m_NoFileFindDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds an OpenURL handler by advising a new helper and keeping it in the shared list.
		/// </summary>
		public void add_OpenURL(_DVdrawEvents_OpenURLEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// One Advise per subscription: the helper registered here carries only the OpenURL
				// delegate.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OpenURLDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Detaches the first helper whose OpenURL delegate equals handler; the finally block
		/// releases the lock even if Unadvise throws.
		/// </summary>
		public void remove_OpenURL(_DVdrawEvents_OpenURLEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_OpenURLDelegate != null && helper.m_OpenURLDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Resetting the connection point to null is what lets a later add
								// method call Init again instead of advising on a released object.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for ProgressBarPercent; each successful call grows the shared list by
		/// exactly one helper.
		/// </summary>
		public void add_ProgressBarPercent(_DVdrawEvents_ProgressBarPercentEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Assigning the delegate after Advise works because the lock is held, so no remove
				// call can see the helper before it is complete.
				helper.m_ProgressBarPercentDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from ProgressBarPercent; a miss leaves the list and the connection
		/// untouched.
		/// </summary>
		public void remove_ProgressBarPercent(_DVdrawEvents_ProgressBarPercentEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_ProgressBarPercentDelegate != null && helper.m_ProgressBarPercentDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// The test uses the count from before removal: count == 1 means only
							// this helper was listed, so the list is now empty.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a ScreenPaint subscription, connecting first if no connection point is held.
		/// </summary>
		public void add_ScreenPaint(_DVdrawEvents_ScreenPaintEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_ScreenPaintDelegate = handler;
				// Reached only when Advise succeeded, so every listed helper is registered with
				// the connection point.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a ScreenPaint subscription. With five helpers and the match at index 3, indexes
		/// 0 to 2 are checked and skipped, then the match is removed and the loop stops.
		/// </summary>
		public void remove_ScreenPaint(_DVdrawEvents_ScreenPaintEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_ScreenPaintDelegate != null && helper.m_ScreenPaintDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Detaches from the COM source using the cookie stored when this
							// helper was advised.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for ScrollView through a dedicated helper with its own cookie.
		/// </summary>
		public void add_ScrollView(_DVdrawEvents_ScrollViewEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				// Init takes no lock of its own; it relies on being called here with the provider
				// lock held.
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_ScrollViewDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from ScrollView; a call made after the connection was released
		/// finds a null list and returns without doing anything.
		/// </summary>
		public void remove_ScrollView(_DVdrawEvents_ScrollViewEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_ScrollViewDelegate != null && helper.m_ScrollViewDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								// Dropping the list along with the connection point means the next
								// Init creates an empty list from scratch.
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a SizeWindow subscription; the helper stored here can be removed only through
		/// remove_SizeWindow.
		/// </summary>
		public void add_SizeWindow(_DVdrawEvents_SizeWindowEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				// The stored value comes from Advise's out parameter, not from this initial 0.
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_SizeWindowDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a SizeWindow subscription, comparing the helper's SizeWindow field only.
		/// </summary>
		public void remove_SizeWindow(_DVdrawEvents_SizeWindowEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_SizeWindowDelegate != null && helper.m_SizeWindowDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Leaving the loop here keeps index from advancing past the removed
							// slot into the shifted list.
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes a Timer handler; the lock serializes this call with any concurrent subscribe
		/// or unsubscribe on the same provider.
		/// </summary>
		public void add_Timer(_DVdrawEvents_TimerEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// The Timer field is the only thing remove_Timer compares, so it is set before the
				// helper is listed.
				helper.m_TimerDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes a Timer handler; if the list was released, there is nothing to scan and
		/// nothing to unadvise.
		/// </summary>
		public void remove_Timer(_DVdrawEvents_TimerEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_TimerDelegate != null && helper.m_TimerDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// When this branch runs, the provider returns to the state it had
							// right after construction, except that it still holds the container
							// reference.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a VDDragDropEx subscription, using the same connect, advise, store and list
		/// sequence as every add method.
		/// </summary>
		public void add_VDDragDropEx(_DVdrawEvents_VDDragDropExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Each add method creates a new helper and sets a single field, so a helper never
				// holds more than one delegate.
				helper.m_VDDragDropExDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a VDDragDropEx subscription; a handler subscribed to another event can never
		/// match here, because only this field is compared.
		/// </summary>
		public void remove_VDDragDropEx(_DVdrawEvents_VDDragDropExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_VDDragDropExDelegate != null && helper.m_VDDragDropExDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// A null connection point together with a null list is the only
								// state in which add methods call Init.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for VDDragEnterEx with a new sink registered on the shared connection
		/// point.
		/// </summary>
		public void add_VDDragEnterEx(_DVdrawEvents_VDDragEnterExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// Advise runs with the lock held, so cookies and list order follow the order in
				// which callers acquired the lock.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_VDDragEnterExDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from VDDragEnterEx; the earliest matching subscription is removed
		/// first.
		/// </summary>
		public void remove_VDDragEnterEx(_DVdrawEvents_VDDragEnterExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_VDDragEnterExDelegate != null && helper.m_VDDragEnterExDelegate.Equals(handler))
						{
							// After RemoveAt the list is one entry shorter, while count still
							// holds the old size for the last-sink test below.
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a VDDragLeaveEx subscription. Example: with three helpers already listed, a
		/// successful call leaves four, all advised on the same connection point.
		/// </summary>
		public void add_VDDragLeaveEx(_DVdrawEvents_VDDragLeaveExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// The handler is kept as given; removal later compares it with Equals against this
				// stored delegate.
				helper.m_VDDragLeaveExDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a VDDragLeaveEx subscription; a second call with the same handler removes the
		/// next matching helper, if there is one.
		/// </summary>
		public void remove_VDDragLeaveEx(_DVdrawEvents_VDDragLeaveExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_VDDragLeaveExDelegate != null && helper.m_VDDragLeaveExDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise targets the stored cookie, so the list order does not need
							// to match the connection point's own order of sinks.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for VDDragOverEx; like every add method, it connects on demand and
		/// never reuses an existing helper.
		/// </summary>
		public void add_VDDragOverEx(_DVdrawEvents_VDDragOverExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_VDDragOverExDelegate = handler;
				// Listed last, so the list only ever holds helpers that were advised successfully.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from VDDragOverEx, scanning from the front of the shared list.
		/// </summary>
		public void remove_VDDragOverEx(_DVdrawEvents_VDDragOverExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_VDDragOverExDelegate != null && helper.m_VDDragOverExDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// With the connection released here, a VDDragOverEx handler added
							// later gets a freshly found connection point.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a DblClick subscription under the provider lock; if Init fails, no helper is
		/// created or advised.
		/// </summary>
		public void add_DblClick(_DVdrawEvents_DblClickEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				// The cookie is the only link between this helper and its registration at the
				// connection point.
				helper.m_dwCookie = cookie;
				helper.m_DblClickDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a DblClick subscription by delegate equality; helpers for other events are
		/// passed over because their DblClick field is null.
		/// </summary>
		public void remove_DblClick(_DVdrawEvents_DblClickEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_DblClickDelegate != null && helper.m_DblClickDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvising by cookie ends this sink's registration, so the
							// connection point stops calling it.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes a KeyDown handler; subscribing to KeyDown, KeyPress and KeyUp gives three
		/// helpers and three cookies on one connection point.
		/// </summary>
		public void add_KeyDown(_DVdrawEvents_KeyDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Only m_KeyDownDelegate is set, even though the same helper type also has fields
				// for KeyPress and KeyUp.
				helper.m_KeyDownDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes a KeyDown handler; a helper subscribed for KeyPress is never removed by
		/// this call, even if it holds the same delegate.
		/// </summary>
		public void remove_KeyDown(_DVdrawEvents_KeyDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_KeyDownDelegate != null && helper.m_KeyDownDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Only this helper's registration ends; helpers holding the same
							// handler for other events remain advised.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a KeyPress subscription with its own sink helper.
		/// </summary>
		public void add_KeyPress(_DVdrawEvents_KeyPressEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				// A null m_ConnectionPoint means there is no list either, so Init must create both
				// before Advise and Add can run.
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_KeyPressDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a KeyPress subscription: the helper found is unlisted and unadvised and, if it
		/// was the only one, a full release follows.
		/// </summary>
		public void remove_KeyPress(_DVdrawEvents_KeyPressEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_KeyPressDelegate != null && helper.m_KeyPressDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Without this break, the loop would keep reading by index with the
							// old count after the list shrank.
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes a KeyUp handler; a successful call ends with one more helper in the list than
		/// it started with.
		/// </summary>
		public void add_KeyUp(_DVdrawEvents_KeyUpEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// If Advise fails, the local helper is simply dropped, since nothing refers to it
				// after the exception.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_KeyUpDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes a KeyUp handler and does nothing when the handler is not found.
		/// </summary>
		public void remove_KeyUp(_DVdrawEvents_KeyUpEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_KeyUpDelegate != null && helper.m_KeyUpDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Example: KeyUp with handler h is the only subscription. count is 1,
							// so after Unadvise the connection point is released and both fields
							// are set to null.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a MouseDown subscription; ActionMouseDown, MouseDownEx, JobMouseDown and
		/// LeftMouseButtonDown each have their own field and their own add method.
		/// </summary>
		public void add_MouseDown(_DVdrawEvents_MouseDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Stored in m_MouseDownDelegate, the field that remove_MouseDown compares against
				// later.
				helper.m_MouseDownDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a MouseDown subscription; it compares only m_MouseDownDelegate, so helpers added
		/// through MouseDownEx or ActionMouseDown are never touched.
		/// </summary>
		public void remove_MouseDown(_DVdrawEvents_MouseDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_MouseDownDelegate != null && helper.m_MouseDownDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// The cookie read here was written by add_MouseDown right after
							// Advise.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes a MouseMove handler through a new helper advised on the connection point.
		/// </summary>
		public void add_MouseMove(_DVdrawEvents_MouseMoveEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// The connection point gives each Advise its own cookie, which is what lets two
				// helpers with the same handler be told apart.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_MouseMoveDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes a MouseMove handler; with two equal MouseMove handlers listed, the first is
		/// removed and the second stays advised.
		/// </summary>
		public void remove_MouseMove(_DVdrawEvents_MouseMoveEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_MouseMoveDelegate != null && helper.m_MouseMoveDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								// The list is discarded rather than cleared, so a null list, not
								// an empty one, marks the released state.
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a MouseUp subscription, running Init first when no connection point is held.
		/// </summary>
		public void add_MouseUp(_DVdrawEvents_MouseUpEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// The handler is attached to the helper that was just advised, under the same lock
				// that remove_MouseUp will take.
				helper.m_MouseUpDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a MouseUp subscription, limiting the scan to the list size read below.
		/// </summary>
		public void remove_MouseUp(_DVdrawEvents_MouseUpEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_MouseUpDelegate != null && helper.m_MouseUpDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// True only for the last helper of any kind; a MouseUp removal with
							// other subscriptions still listed skips this block.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for MouseDownEx; the separate field keeps it apart from plain
		/// MouseDown subscriptions in the shared list.
		/// </summary>
		public void add_MouseDownEx(_DVdrawEvents_MouseDownExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Only the MouseDownEx field is set, so only remove_MouseDownEx can match this
				// helper later.
				helper.m_MouseDownExDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from MouseDownEx; plain MouseDown helpers are skipped because their
		/// MouseDownEx field is null.
		/// </summary>
		public void remove_MouseDownEx(_DVdrawEvents_MouseDownExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_MouseDownExDelegate != null && helper.m_MouseDownExDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Nulled after ReleaseComObject, so the null checks in both add
								// and remove methods see the released state.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a MouseMoveEx subscription with a single-purpose helper.
		/// </summary>
		public void add_MouseMoveEx(_DVdrawEvents_MouseMoveExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// The helper is passed as the sink object, so the connection point holds a
				// reference to it until Unadvise.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_MouseMoveExDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a MouseMoveEx subscription found by delegate equality.
		/// </summary>
		public void remove_MouseMoveEx(_DVdrawEvents_MouseMoveExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_MouseMoveExDelegate != null && helper.m_MouseMoveExDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise lets the connection point drop the reference to this helper
							// that it took when the helper was advised.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for MouseUpEx; the lock is taken inside try, and the finally block
		/// always exits it.
		/// </summary>
		public void add_MouseUpEx(_DVdrawEvents_MouseUpExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_MouseUpExDelegate = handler;
				// From here on, every remove method can see the helper, though only
				// remove_MouseUpEx can match it.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from MouseUpEx; when the list is null, the whole scan is skipped.
		/// </summary>
		public void remove_MouseUpEx(_DVdrawEvents_MouseUpExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_MouseUpExDelegate != null && helper.m_MouseUpExDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Tested inside the match branch, so a call that finds nothing never
							// releases the connection, even with one helper left.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a JobMouseDown subscription, kept apart from MouseDown and ActionMouseDown by its
		/// own helper field.
		/// </summary>
		public void add_JobMouseDown(_DVdrawEvents_JobMouseDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Only the JobMouseDown field is filled; this method sets none of the helper's
				// other delegate fields.
				helper.m_JobMouseDownDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a JobMouseDown subscription with the same scan, unlist, unadvise and release
		/// sequence as the other remove methods.
		/// </summary>
		public void remove_JobMouseDown(_DVdrawEvents_JobMouseDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_JobMouseDownDelegate != null && helper.m_JobMouseDownDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Detaches only this registration, identified by its cookie.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for JobKeyDown under the provider lock.
		/// </summary>
		public void add_JobKeyDown(_DVdrawEvents_JobKeyDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				// This test runs inside the lock, so it cannot interleave with a remove call that
				// is nulling the connection point.
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_JobKeyDownDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from JobKeyDown, reading count once, before any removal.
		/// </summary>
		public void remove_JobKeyDown(_DVdrawEvents_JobKeyDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_JobKeyDownDelegate != null && helper.m_JobKeyDownDelegate.Equals(handler))
						{
							// Taking the helper out before the release check leaves the list empty
							// when the connection point is dropped.
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a JobKeyPress subscription: one helper, one cookie and one list entry per call.
		/// </summary>
		public void add_JobKeyPress(_DVdrawEvents_JobKeyPressEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_JobKeyPressDelegate = handler;
				// List order is subscription order, which is why duplicates are removed oldest
				// first.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a JobKeyPress subscription; unrelated helpers are read but left untouched.
		/// </summary>
		public void remove_JobKeyPress(_DVdrawEvents_JobKeyPressEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_JobKeyPressDelegate != null && helper.m_JobKeyPressDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// After this, m_ConnectionPoint stays null until the next add
								// method calls Init.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes a JobLoop handler; if the connection point is missing, it is found before the
		/// new helper is advised.
		/// </summary>
		public void add_JobLoop(_DVdrawEvents_JobLoopEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// The JobLoop field is set only after Advise succeeds, so every listed helper that
				// carries a handler also has a cookie.
				helper.m_JobLoopDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes a JobLoop handler; delegate Equals also accepts a multicast delegate with
		/// the same invocation list.
		/// </summary>
		public void remove_JobLoop(_DVdrawEvents_JobLoopEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_JobLoopDelegate != null && helper.m_JobLoopDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Example: JobLoop and JobEnd are each subscribed once. Removing
							// JobLoop sees count 2, so the JobEnd helper keeps the connection
							// alive.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a PropertyValueChanged subscription through a newly advised helper.
		/// </summary>
		public void add_PropertyValueChanged(_DVdrawEvents_PropertyValueChangedEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// A failing Advise leaves the list and any existing subscriptions as they were.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_PropertyValueChangedDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a PropertyValueChanged subscription; for a handler that was never added, the
		/// loop runs through every entry and exits without change.
		/// </summary>
		public void remove_PropertyValueChanged(_DVdrawEvents_PropertyValueChangedEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_PropertyValueChangedDelegate != null && helper.m_PropertyValueChangedDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// The connection point and the list are reset together, restoring
								// the state from before any subscription.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes a CommandId handler; the same handler can also be subscribed to other events,
		/// each through its own helper.
		/// </summary>
		public void add_CommandId(_DVdrawEvents_CommandIdEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				// Stored for remove_CommandId, which hands it back to Unadvise.
				helper.m_dwCookie = cookie;
				helper.m_CommandIdDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes a CommandId handler from the first matching helper.
		/// </summary>
		public void remove_CommandId(_DVdrawEvents_CommandIdEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_CommandIdDelegate != null && helper.m_CommandIdDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// count == 1 here and an empty list after RemoveAt describe the same
							// moment.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a CommandLineExecute subscription with its own helper and registration.
		/// </summary>
		public void add_CommandLineExecute(_DVdrawEvents_CommandLineExecuteEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// Called on the connection point held in the field, which Init set if it was
				// missing.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_CommandLineExecuteDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a CommandLineExecute subscription; helpers of every other kind are skipped by
		/// the null check.
		/// </summary>
		public void remove_CommandLineExecute(_DVdrawEvents_CommandLineExecuteEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_CommandLineExecuteDelegate != null && helper.m_CommandLineExecuteDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								// Nulling the list makes every later remove call return at the
								// list check until a new subscription creates a new list.
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for FilterVisibilityProperty, kept separate from
		/// FilterReadOnlyProperty subscriptions although both sit in the same list.
		/// </summary>
		public void add_FilterVisibilityProperty(_DVdrawEvents_FilterVisibilityPropertyEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// This field alone marks the helper as a FilterVisibilityProperty subscription.
				helper.m_FilterVisibilityPropertyDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from FilterVisibilityProperty; FilterReadOnlyProperty helpers never
		/// match here.
		/// </summary>
		public void remove_FilterVisibilityProperty(_DVdrawEvents_FilterVisibilityPropertyEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_FilterVisibilityPropertyDelegate != null && helper.m_FilterVisibilityPropertyDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise follows RemoveAt, and both happen under the lock, so no
							// other call sees the state in between.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds an AddEntity subscription; AfterAddEntity uses a separate field and a separate
		/// subscription.
		/// </summary>
		public void add_AddEntity(_DVdrawEvents_AddEntityEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_AddEntityDelegate = handler;
				// The new entry makes this helper the last in scan order for every remove method.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes an AddEntity subscription, comparing only m_AddEntityDelegate.
		/// </summary>
		public void remove_AddEntity(_DVdrawEvents_AddEntityEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_AddEntityDelegate != null && helper.m_AddEntityDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								// Once both fields are null, this provider holds no reference to
								// the connection point or to any helper.
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for AfterAddEntity through a fresh advised helper.
		/// </summary>
		public void add_AfterAddEntity(_DVdrawEvents_AfterAddEntityEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				// A provider that has never had a subscription, or has lost its last one, takes
				// this branch.
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_AfterAddEntityDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from AfterAddEntity; AddEntity helpers are skipped.
		/// </summary>
		public void remove_AfterAddEntity(_DVdrawEvents_AfterAddEntityEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_AfterAddEntityDelegate != null && helper.m_AfterAddEntityDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Removing one helper per call keeps each remove call matched to one
							// earlier add call.
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds an AfterModify subscription; BeforeModify handlers are kept in a different field.
		/// </summary>
		public void add_AfterModify(_DVdrawEvents_AfterModifyEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// The helper is registered first and filled in afterwards, and the lock keeps that
				// gap hidden from other callers.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_AfterModifyDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes an AfterModify subscription by comparing the helper's AfterModify field with
		/// handler.
		/// </summary>
		public void remove_AfterModify(_DVdrawEvents_AfterModifyEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_AfterModifyDelegate != null && helper.m_AfterModifyDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Example: AfterModify and BeforeModify each have one helper. Removing
							// AfterModify sees count 2 and keeps the connection; removing
							// BeforeModify next sees count 1 and releases it.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for AfterOpenDocument with a single-field helper.
		/// </summary>
		public void add_AfterOpenDocument(_DVdrawEvents_AfterOpenDocumentEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_AfterOpenDocumentDelegate = handler;
				// Listing the helper is the step that makes it removable; without it,
				// remove_AfterOpenDocument could never undo the registration.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from AfterOpenDocument; when found, the helper leaves the list
		/// first and the connection point second.
		/// </summary>
		public void remove_AfterOpenDocument(_DVdrawEvents_AfterOpenDocumentEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_AfterOpenDocumentDelegate != null && helper.m_AfterOpenDocumentDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// The wrapper was just released, so the field is cleared to keep
								// it from being used again.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a BeforeModify subscription under the provider lock.
		/// </summary>
		public void add_BeforeModify(_DVdrawEvents_BeforeModifyEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Only BeforeModify is filled; an AfterModify handler needs its own add call.
				helper.m_BeforeModifyDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a BeforeModify subscription, stopping at the first equal delegate.
		/// </summary>
		public void remove_BeforeModify(_DVdrawEvents_BeforeModifyEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_BeforeModifyDelegate != null && helper.m_BeforeModifyDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// True only when this helper was the sole entry, whatever event it
							// served.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for BeforeOpenDocument through the shared connection point.
		/// </summary>
		public void add_BeforeOpenDocument(_DVdrawEvents_BeforeOpenDocumentEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// Every subscription from this provider, whatever its event, is advised on this
				// single connection point.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_BeforeOpenDocumentDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from BeforeOpenDocument; AfterOpenDocument helpers are passed over.
		/// </summary>
		public void remove_BeforeOpenDocument(_DVdrawEvents_BeforeOpenDocumentEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_BeforeOpenDocumentDelegate != null && helper.m_BeforeOpenDocumentDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Leaves the loop at once, so only one BeforeOpenDocument helper is
							// removed per call.
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a ChangeCoord subscription; CoordMouseMove has a separate field and a separate pair
		/// of methods.
		/// </summary>
		public void add_ChangeCoord(_DVdrawEvents_ChangeCoordEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				// Written before the helper is listed, so remove_ChangeCoord finds a real cookie
				// on it.
				helper.m_dwCookie = cookie;
				helper.m_ChangeCoordDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a ChangeCoord subscription found by delegate Equals.
		/// </summary>
		public void remove_ChangeCoord(_DVdrawEvents_ChangeCoordEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_ChangeCoordDelegate != null && helper.m_ChangeCoordDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// In the released state both fields are null, while the container
								// is kept for the next Init.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for CommandActionDraw with a newly advised helper.
		/// </summary>
		public void add_CommandActionDraw(_DVdrawEvents_CommandActionDrawEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				// Connects lazily on the first subscription; constructing the provider alone never
				// touches the connection point.
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_CommandActionDrawDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from CommandActionDraw; subscriptions of other kinds stay listed
		/// and advised.
		/// </summary>
		public void remove_CommandActionDraw(_DVdrawEvents_CommandActionDrawEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_CommandActionDrawDelegate != null && helper.m_CommandActionDrawDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Ends the registration that add_CommandActionDraw made for this
							// helper.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a CoordMouseMove subscription; MouseMove and MouseMoveEx keep their own fields.
		/// </summary>
		public void add_CoordMouseMove(_DVdrawEvents_CoordMouseMoveEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_CoordMouseMoveDelegate = handler;
				// After this Add, the list count equals the number of successful add calls not yet
				// undone.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a CoordMouseMove subscription, scanning at most indexes 0 to count - 1.
		/// </summary>
		public void remove_CoordMouseMove(_DVdrawEvents_CoordMouseMoveEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_CoordMouseMoveDelegate != null && helper.m_CoordMouseMoveDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// A CoordMouseMove helper that is not the last of all helpers leaves
							// the connection open.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for CreateControl; a subscription made after the connection was
		/// released reconnects through Init.
		/// </summary>
		public void add_CreateControl(_DVdrawEvents_CreateControlEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// From here the helper carries both its cookie and its CreateControl handler.
				helper.m_CreateControlDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from CreateControl; when the handler is absent, nothing is
		/// unadvised.
		/// </summary>
		public void remove_CreateControl(_DVdrawEvents_CreateControlEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_CreateControlDelegate != null && helper.m_CreateControlDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								// The list goes to null in step with the connection point, which
								// keeps the two null checks consistent.
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a DefaultDimTxt subscription through the common subscribe sequence.
		/// </summary>
		public void add_DefaultDimTxt(_DVdrawEvents_DefaultDimTxtEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// If the connection point rejects the sink, the exception reaches the caller after
				// the finally block has released the lock.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_DefaultDimTxtDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a DefaultDimTxt subscription, reading every helper up to the first match.
		/// </summary>
		public void remove_DefaultDimTxt(_DVdrawEvents_DefaultDimTxtEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_DefaultDimTxtDelegate != null && helper.m_DefaultDimTxtDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Decides on full teardown from the size read at entry; one entry
							// means this was the last subscription.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes a Draw handler; DrawAfter, DrawAfterEntity, DrawBackground, DrawGripsEx,
		/// DrawOsnap and DrawOverAll each use their own field.
		/// </summary>
		public void add_Draw(_DVdrawEvents_DrawEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Only the Draw field is set, so remove_DrawAfter and the other draw-related
				// remove methods cannot match this helper.
				helper.m_DrawDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes a Draw handler, leaving the similarly named draw subscriptions unaffected.
		/// </summary>
		public void remove_Draw(_DVdrawEvents_DrawEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_DrawDelegate != null && helper.m_DrawDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Uses this helper's own cookie, so other draw subscriptions on the
							// same connection point stay registered.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a DrawAfter subscription with its own cookie.
		/// </summary>
		public void add_DrawAfter(_DVdrawEvents_DrawAfterEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Tied to DrawAfter only; a Draw handler with the same delegate needs a separate
				// subscription.
				helper.m_DrawAfterDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a DrawAfter subscription, detaching at most one helper.
		/// </summary>
		public void remove_DrawAfter(_DVdrawEvents_DrawAfterEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_DrawAfterDelegate != null && helper.m_DrawAfterDelegate.Equals(handler))
						{
							// Taken out of the list first; the break below then keeps the shifted
							// indexes from being read.
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for DrawAfterEntity; a fresh helper is created even if an equal
		/// handler is already subscribed.
		/// </summary>
		public void add_DrawAfterEntity(_DVdrawEvents_DrawAfterEntityEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// The lock is held through Advise, so a concurrent remove cannot release the
				// connection point between the null check and this call.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_DrawAfterEntityDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from DrawAfterEntity at the first equal delegate.
		/// </summary>
		public void remove_DrawAfterEntity(_DVdrawEvents_DrawAfterEntityEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_DrawAfterEntityDelegate != null && helper.m_DrawAfterEntityDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// With other subscriptions left, count exceeds 1, and only this helper
							// is gone.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a DrawBackground subscription, which the provider keeps until remove_DrawBackground
		/// detaches it.
		/// </summary>
		public void add_DrawBackground(_DVdrawEvents_DrawBackgroundEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_DrawBackgroundDelegate = handler;
				// After the method returns, the list holds the provider's only reference to this
				// helper.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a DrawBackground subscription; a released provider returns at once.
		/// </summary>
		public void remove_DrawBackground(_DVdrawEvents_DrawBackgroundEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_DrawBackgroundDelegate != null && helper.m_DrawBackgroundDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Released here; the next add call of any kind runs Init again.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for DrawGripsEx with a new, separately advised helper.
		/// </summary>
		public void add_DrawGripsEx(_DVdrawEvents_DrawGripsExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				// Set before the lock is released, since remove methods may read it from any
				// thread.
				helper.m_dwCookie = cookie;
				helper.m_DrawGripsExDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from DrawGripsEx, matching on the helper's DrawGripsEx field only.
		/// </summary>
		public void remove_DrawGripsEx(_DVdrawEvents_DrawGripsExEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_DrawGripsExDelegate != null && helper.m_DrawGripsExDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Detaching by cookie leaves every other DrawGripsEx helper
							// registered, even one that holds an equal delegate.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a DrawOsnap subscription; Init runs first if this is the first subscription, or the
		/// first after a full release.
		/// </summary>
		public void add_DrawOsnap(_DVdrawEvents_DrawOsnapEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_DrawOsnapDelegate = handler;
				// Appended at the end, so its index equals the list count before this call.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a DrawOsnap subscription, unadvising at most one helper.
		/// </summary>
		public void remove_DrawOsnap(_DVdrawEvents_DrawOsnapEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_DrawOsnapDelegate != null && helper.m_DrawOsnapDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Example: three helpers are listed and DrawOsnap is found at index 2.
							// count is 3, so only that helper is dropped and the connection
							// remains.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for DrawOverAll through a dedicated sink.
		/// </summary>
		public void add_DrawOverAll(_DVdrawEvents_DrawOverAllEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// The out cookie is assigned by Advise and is only meaningful to the connection
				// point that issued it.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_DrawOverAllDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from DrawOverAll and stops scanning once a match is handled.
		/// </summary>
		public void remove_DrawOverAll(_DVdrawEvents_DrawOverAllEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_DrawOverAllDelegate != null && helper.m_DrawOverAllDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Null here signals to add methods that a new lookup through Init
								// is needed.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds an EntityDraw subscription, separate from Draw and DrawAfterEntity.
		/// </summary>
		public void add_EntityDraw(_DVdrawEvents_EntityDrawEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Only EntityDraw is assigned; this method leaves the helper's other delegate
				// fields unset.
				helper.m_EntityDrawDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes an EntityDraw subscription; helpers whose EntityDraw field is null are skipped
		/// without calling Equals.
		/// </summary>
		public void remove_EntityDraw(_DVdrawEvents_EntityDrawEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_EntityDrawDelegate != null && helper.m_EntityDrawDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// The connection point is still set here, because it is cleared only
							// below, after the last removal.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for EraseEntity; success adds one more registration on the connection
		/// point.
		/// </summary>
		public void add_EraseEntity(_DVdrawEvents_EraseEntityEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				// Connecting happens here rather than in the constructor, so a provider with no
				// subscriptions holds no connection point.
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_EraseEntityDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from EraseEntity and ignores handlers it does not find.
		/// </summary>
		public void remove_EraseEntity(_DVdrawEvents_EraseEntityEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_EraseEntityDelegate != null && helper.m_EraseEntityDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								// Setting the list to null also drops the list object itself,
								// since no helpers remain in it.
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a FilterFigure subscription with a newly created helper.
		/// </summary>
		public void add_FilterFigure(_DVdrawEvents_FilterFigureEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_FilterFigureDelegate = handler;
				// The helper joins the single list that every remove method scans.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a FilterFigure subscription; FilterPoint helpers are skipped because their
		/// FilterFigure field is null.
		/// </summary>
		public void remove_FilterFigure(_DVdrawEvents_FilterFigureEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_FilterFigureDelegate != null && helper.m_FilterFigureDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Detaches only the registration identified by this helper's cookie.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for FilterPoint; the subscribe steps are the same for every event,
		/// and only the delegate field differs.
		/// </summary>
		public void add_FilterPoint(_DVdrawEvents_FilterPointEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// This assignment is what marks the helper as a FilterPoint subscription.
				helper.m_FilterPointDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from FilterPoint using delegate equality.
		/// </summary>
		public void remove_FilterPoint(_DVdrawEvents_FilterPointEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_FilterPointDelegate != null && helper.m_FilterPointDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// One match per call, so repeated subscriptions need repeated
							// removals.
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a GetGripPoints subscription; MoveGripPointsAtEx and DrawGripsEx are separate
		/// subscriptions.
		/// </summary>
		public void add_GetGripPoints(_DVdrawEvents_GetGripPointsEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// Advise is called on the shared connection point with the new helper as the sink.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_GetGripPointsDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a GetGripPoints subscription from the shared list.
		/// </summary>
		public void remove_GetGripPoints(_DVdrawEvents_GetGripPointsEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_GetGripPointsDelegate != null && helper.m_GetGripPointsDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// A full release happens only when the GetGripPoints helper was the
							// last one listed.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for GetOpenFileFilterFormat through its own helper.
		/// </summary>
		public void add_GetOpenFileFilterFormat(_DVdrawEvents_GetOpenFileFilterFormatEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Set after Advise has returned the cookie, so both are in place before the helper
				// is listed.
				helper.m_GetOpenFileFilterFormatDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from GetOpenFileFilterFormat; GetSaveFileFilterFormat helpers never
		/// match.
		/// </summary>
		public void remove_GetOpenFileFilterFormat(_DVdrawEvents_GetOpenFileFilterFormatEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_GetOpenFileFilterFormatDelegate != null && helper.m_GetOpenFileFilterFormatDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								// The list is dropped together with the connection point, leaving
								// no helpers behind.
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a GetPassword subscription; like the others, it is kept until removed and never
		/// expires.
		/// </summary>
		public void add_GetPassword(_DVdrawEvents_GetPasswordEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Only the GetPassword field is set on this helper.
				helper.m_GetPasswordDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a GetPassword subscription at the first equal delegate.
		/// </summary>
		public void remove_GetPassword(_DVdrawEvents_GetPasswordEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_GetPasswordDelegate != null && helper.m_GetPasswordDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Ends this helper's registration with the connection point.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for GetSaveFileFilterFormat, kept apart from the open-format
		/// subscriptions.
		/// </summary>
		public void add_GetSaveFileFilterFormat(_DVdrawEvents_GetSaveFileFilterFormatEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Marks the helper as a GetSaveFileFilterFormat subscription.
				helper.m_GetSaveFileFilterFormatDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from GetSaveFileFilterFormat; a null list or no match leaves the
		/// call without effect.
		/// </summary>
		public void remove_GetSaveFileFilterFormat(_DVdrawEvents_GetSaveFileFilterFormatEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_GetSaveFileFilterFormatDelegate != null && helper.m_GetSaveFileFilterFormatDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Example: this helper alone remains, so count 1 triggers the release
							// and both fields become null.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds an IsValidOpenFormat subscription, reconnecting through Init if needed.
		/// </summary>
		public void add_IsValidOpenFormat(_DVdrawEvents_IsValidOpenFormatEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_IsValidOpenFormatDelegate = handler;
				// Listed only after the cookie and the handler are set.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes an IsValidOpenFormat subscription, scanning in subscription order.
		/// </summary>
		public void remove_IsValidOpenFormat(_DVdrawEvents_IsValidOpenFormatEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_IsValidOpenFormatDelegate != null && helper.m_IsValidOpenFormatDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// The break prevents a second match in the same call.
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for JobEnd; each job event, such as JobStart, JobPrompt and JobError,
		/// has its own field.
		/// </summary>
		public void add_JobEnd(_DVdrawEvents_JobEndEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Only JobEnd is set, so a JobStart handler needs a separate add call.
				helper.m_JobEndDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from JobEnd; other job subscriptions stay advised.
		/// </summary>
		public void remove_JobEnd(_DVdrawEvents_JobEndEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_JobEndDelegate != null && helper.m_JobEndDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// The release happens only if no helper of any event remains.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a JobError subscription with its own advised helper.
		/// </summary>
		public void add_JobError(_DVdrawEvents_JobErrorEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				// A failure here leaves the provider as it was before the call, except for a
				// connection point and empty list that Init may have just set up.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_JobErrorDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a JobError subscription found by delegate equality.
		/// </summary>
		public void remove_JobError(_DVdrawEvents_JobErrorEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_JobErrorDelegate != null && helper.m_JobErrorDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvising by the stored cookie detaches only this JobError sink.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for JobPrompt through the shared connection.
		/// </summary>
		public void add_JobPrompt(_DVdrawEvents_JobPromptEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Marks this helper as a JobPrompt subscription.
				helper.m_JobPromptDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from JobPrompt; the first equal delegate wins.
		/// </summary>
		public void remove_JobPrompt(_DVdrawEvents_JobPromptEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_JobPromptDelegate != null && helper.m_JobPromptDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Cleared after the release, so add methods reconnect instead of
								// reusing it.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Adds a JobStart subscription under the provider lock.
		/// </summary>
		public void add_JobStart(_DVdrawEvents_JobStartEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_JobStartDelegate = handler;
				// Appended at the end of the list, after every earlier subscription.
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes a JobStart subscription, detaching at most one helper.
		/// </summary>
		public void remove_JobStart(_DVdrawEvents_JobStartEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_JobStartDelegate != null && helper.m_JobStartDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Example: JobStart with handler h and JobEnd with handler g are
							// listed. Removing h sees count 2 and leaves the connection in place
							// for g.
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Subscribes handler for LeftMouseButtonDown; MouseDown, MouseDownEx, ActionMouseDown and
		/// JobMouseDown remain separate subscriptions.
		/// </summary>
		public void add_LeftMouseButtonDown(_DVdrawEvents_LeftMouseButtonDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}

				_DVdrawEvents_SinkHelper helper = new _DVdrawEvents_SinkHelper();

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Only this field is assigned, so only remove_LeftMouseButtonDown can match the
				// helper.
				helper.m_LeftMouseButtonDownDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes handler from LeftMouseButtonDown; like every remove method, it detaches at
		/// most one helper per call.
		/// </summary>
		public void remove_LeftMouseButtonDown(_DVdrawEvents_LeftMouseButtonDownEventHandler handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_aEventSinkHelpers != null)
				{
					_DVdrawEvents_SinkHelper helper;
					int count = m_aEventSinkHelpers.Count;

					for (int index = 0; index < count; index++)
					{
						helper = (_DVdrawEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (helper.m_LeftMouseButtonDownDelegate != null && helper.m_LeftMouseButtonDownDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								//  this is the last sink, so release our connection point:
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								// Both fields are null again, so a later subscription can reuse
								// this provider.
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		// The events of _DVdrawEvents_Event, each handed to its add and remove method above.
		event _DVdrawEvents_FilterReadOnlyPropertyEventHandler _DVdrawEvents_Event.FilterReadOnlyProperty { add { add_FilterReadOnlyProperty(value); } remove { remove_FilterReadOnlyProperty(value); } }
		event _DVdrawEvents_SelectedGridItemChangedEventHandler _DVdrawEvents_Event.SelectedGridItemChanged { add { add_SelectedGridItemChanged(value); } remove { remove_SelectedGridItemChanged(value); } }
		event _DVdrawEvents_SelectedObjectChangeEventHandler _DVdrawEvents_Event.SelectedObjectChange { add { add_SelectedObjectChange(value); } remove { remove_SelectedObjectChange(value); } }
		event _DVdrawEvents_ActionMouseDownEventHandler _DVdrawEvents_Event.ActionMouseDown { add { add_ActionMouseDown(value); } remove { remove_ActionMouseDown(value); } }
		event _DVdrawEvents_ActionKeyDownEventHandler _DVdrawEvents_Event.ActionKeyDown { add { add_ActionKeyDown(value); } remove { remove_ActionKeyDown(value); } }
		event _DVdrawEvents_ActionKeyPressEventHandler _DVdrawEvents_Event.ActionKeyPress { add { add_ActionKeyPress(value); } remove { remove_ActionKeyPress(value); } }
		event _DVdrawEvents_FigureMouseOverEventHandler _DVdrawEvents_Event.FigureMouseOver { add { add_FigureMouseOver(value); } remove { remove_FigureMouseOver(value); } }
		event _DVdrawEvents_MouseWheelEventHandler _DVdrawEvents_Event.MouseWheel { add { add_MouseWheel(value); } remove { remove_MouseWheel(value); } }
		event _DVdrawEvents_MoveGripPointsAtExEventHandler _DVdrawEvents_Event.MoveGripPointsAtEx { add { add_MoveGripPointsAtEx(value); } remove { remove_MoveGripPointsAtEx(value); } }
		event _DVdrawEvents_NeedFileConvertEventHandler _DVdrawEvents_Event.NeedFileConvert { add { add_NeedFileConvert(value); } remove { remove_NeedFileConvert(value); } }
		event _DVdrawEvents_NoFileFindEventHandler _DVdrawEvents_Event.NoFileFind { add { add_NoFileFind(value); } remove { remove_NoFileFind(value); } }
		event _DVdrawEvents_OpenURLEventHandler _DVdrawEvents_Event.OpenURL { add { add_OpenURL(value); } remove { remove_OpenURL(value); } }
		event _DVdrawEvents_ProgressBarPercentEventHandler _DVdrawEvents_Event.ProgressBarPercent { add { add_ProgressBarPercent(value); } remove { remove_ProgressBarPercent(value); } }
		event _DVdrawEvents_ScreenPaintEventHandler _DVdrawEvents_Event.ScreenPaint { add { add_ScreenPaint(value); } remove { remove_ScreenPaint(value); } }
		event _DVdrawEvents_ScrollViewEventHandler _DVdrawEvents_Event.ScrollView { add { add_ScrollView(value); } remove { remove_ScrollView(value); } }
		event _DVdrawEvents_SizeWindowEventHandler _DVdrawEvents_Event.SizeWindow { add { add_SizeWindow(value); } remove { remove_SizeWindow(value); } }
		event _DVdrawEvents_TimerEventHandler _DVdrawEvents_Event.Timer { add { add_Timer(value); } remove { remove_Timer(value); } }
		event _DVdrawEvents_VDDragDropExEventHandler _DVdrawEvents_Event.VDDragDropEx { add { add_VDDragDropEx(value); } remove { remove_VDDragDropEx(value); } }
		event _DVdrawEvents_VDDragEnterExEventHandler _DVdrawEvents_Event.VDDragEnterEx { add { add_VDDragEnterEx(value); } remove { remove_VDDragEnterEx(value); } }
		event _DVdrawEvents_VDDragLeaveExEventHandler _DVdrawEvents_Event.VDDragLeaveEx { add { add_VDDragLeaveEx(value); } remove { remove_VDDragLeaveEx(value); } }
		event _DVdrawEvents_VDDragOverExEventHandler _DVdrawEvents_Event.VDDragOverEx { add { add_VDDragOverEx(value); } remove { remove_VDDragOverEx(value); } }
		event _DVdrawEvents_DblClickEventHandler _DVdrawEvents_Event.DblClick { add { add_DblClick(value); } remove { remove_DblClick(value); } }
		event _DVdrawEvents_KeyDownEventHandler _DVdrawEvents_Event.KeyDown { add { add_KeyDown(value); } remove { remove_KeyDown(value); } }
		event _DVdrawEvents_KeyPressEventHandler _DVdrawEvents_Event.KeyPress { add { add_KeyPress(value); } remove { remove_KeyPress(value); } }
		event _DVdrawEvents_KeyUpEventHandler _DVdrawEvents_Event.KeyUp { add { add_KeyUp(value); } remove { remove_KeyUp(value); } }
		event _DVdrawEvents_MouseDownEventHandler _DVdrawEvents_Event.MouseDown { add { add_MouseDown(value); } remove { remove_MouseDown(value); } }
		event _DVdrawEvents_MouseMoveEventHandler _DVdrawEvents_Event.MouseMove { add { add_MouseMove(value); } remove { remove_MouseMove(value); } }
		event _DVdrawEvents_MouseUpEventHandler _DVdrawEvents_Event.MouseUp { add { add_MouseUp(value); } remove { remove_MouseUp(value); } }
		event _DVdrawEvents_MouseDownExEventHandler _DVdrawEvents_Event.MouseDownEx { add { add_MouseDownEx(value); } remove { remove_MouseDownEx(value); } }
		event _DVdrawEvents_MouseMoveExEventHandler _DVdrawEvents_Event.MouseMoveEx { add { add_MouseMoveEx(value); } remove { remove_MouseMoveEx(value); } }
		event _DVdrawEvents_MouseUpExEventHandler _DVdrawEvents_Event.MouseUpEx { add { add_MouseUpEx(value); } remove { remove_MouseUpEx(value); } }
		event _DVdrawEvents_JobMouseDownEventHandler _DVdrawEvents_Event.JobMouseDown { add { add_JobMouseDown(value); } remove { remove_JobMouseDown(value); } }
		event _DVdrawEvents_JobKeyDownEventHandler _DVdrawEvents_Event.JobKeyDown { add { add_JobKeyDown(value); } remove { remove_JobKeyDown(value); } }
		event _DVdrawEvents_JobKeyPressEventHandler _DVdrawEvents_Event.JobKeyPress { add { add_JobKeyPress(value); } remove { remove_JobKeyPress(value); } }
		event _DVdrawEvents_JobLoopEventHandler _DVdrawEvents_Event.JobLoop { add { add_JobLoop(value); } remove { remove_JobLoop(value); } }
		event _DVdrawEvents_PropertyValueChangedEventHandler _DVdrawEvents_Event.PropertyValueChanged { add { add_PropertyValueChanged(value); } remove { remove_PropertyValueChanged(value); } }
		event _DVdrawEvents_CommandIdEventHandler _DVdrawEvents_Event.CommandId { add { add_CommandId(value); } remove { remove_CommandId(value); } }
		event _DVdrawEvents_CommandLineExecuteEventHandler _DVdrawEvents_Event.CommandLineExecute { add { add_CommandLineExecute(value); } remove { remove_CommandLineExecute(value); } }
		event _DVdrawEvents_FilterVisibilityPropertyEventHandler _DVdrawEvents_Event.FilterVisibilityProperty { add { add_FilterVisibilityProperty(value); } remove { remove_FilterVisibilityProperty(value); } }
		event _DVdrawEvents_AddEntityEventHandler _DVdrawEvents_Event.AddEntity { add { add_AddEntity(value); } remove { remove_AddEntity(value); } }
		event _DVdrawEvents_AfterAddEntityEventHandler _DVdrawEvents_Event.AfterAddEntity { add { add_AfterAddEntity(value); } remove { remove_AfterAddEntity(value); } }
		event _DVdrawEvents_AfterModifyEventHandler _DVdrawEvents_Event.AfterModify { add { add_AfterModify(value); } remove { remove_AfterModify(value); } }
		event _DVdrawEvents_AfterOpenDocumentEventHandler _DVdrawEvents_Event.AfterOpenDocument { add { add_AfterOpenDocument(value); } remove { remove_AfterOpenDocument(value); } }
		event _DVdrawEvents_BeforeModifyEventHandler _DVdrawEvents_Event.BeforeModify { add { add_BeforeModify(value); } remove { remove_BeforeModify(value); } }
		event _DVdrawEvents_BeforeOpenDocumentEventHandler _DVdrawEvents_Event.BeforeOpenDocument { add { add_BeforeOpenDocument(value); } remove { remove_BeforeOpenDocument(value); } }
		event _DVdrawEvents_ChangeCoordEventHandler _DVdrawEvents_Event.ChangeCoord { add { add_ChangeCoord(value); } remove { remove_ChangeCoord(value); } }
		event _DVdrawEvents_CommandActionDrawEventHandler _DVdrawEvents_Event.CommandActionDraw { add { add_CommandActionDraw(value); } remove { remove_CommandActionDraw(value); } }
		event _DVdrawEvents_CoordMouseMoveEventHandler _DVdrawEvents_Event.CoordMouseMove { add { add_CoordMouseMove(value); } remove { remove_CoordMouseMove(value); } }
		event _DVdrawEvents_CreateControlEventHandler _DVdrawEvents_Event.CreateControl { add { add_CreateControl(value); } remove { remove_CreateControl(value); } }
		event _DVdrawEvents_DefaultDimTxtEventHandler _DVdrawEvents_Event.DefaultDimTxt { add { add_DefaultDimTxt(value); } remove { remove_DefaultDimTxt(value); } }
		event _DVdrawEvents_DrawEventHandler _DVdrawEvents_Event.Draw { add { add_Draw(value); } remove { remove_Draw(value); } }
		event _DVdrawEvents_DrawAfterEventHandler _DVdrawEvents_Event.DrawAfter { add { add_DrawAfter(value); } remove { remove_DrawAfter(value); } }
		event _DVdrawEvents_DrawAfterEntityEventHandler _DVdrawEvents_Event.DrawAfterEntity { add { add_DrawAfterEntity(value); } remove { remove_DrawAfterEntity(value); } }
		event _DVdrawEvents_DrawBackgroundEventHandler _DVdrawEvents_Event.DrawBackground { add { add_DrawBackground(value); } remove { remove_DrawBackground(value); } }
		event _DVdrawEvents_DrawGripsExEventHandler _DVdrawEvents_Event.DrawGripsEx { add { add_DrawGripsEx(value); } remove { remove_DrawGripsEx(value); } }
		event _DVdrawEvents_DrawOsnapEventHandler _DVdrawEvents_Event.DrawOsnap { add { add_DrawOsnap(value); } remove { remove_DrawOsnap(value); } }
		event _DVdrawEvents_DrawOverAllEventHandler _DVdrawEvents_Event.DrawOverAll { add { add_DrawOverAll(value); } remove { remove_DrawOverAll(value); } }
		event _DVdrawEvents_EntityDrawEventHandler _DVdrawEvents_Event.EntityDraw { add { add_EntityDraw(value); } remove { remove_EntityDraw(value); } }
		event _DVdrawEvents_EraseEntityEventHandler _DVdrawEvents_Event.EraseEntity { add { add_EraseEntity(value); } remove { remove_EraseEntity(value); } }
		event _DVdrawEvents_FilterFigureEventHandler _DVdrawEvents_Event.FilterFigure { add { add_FilterFigure(value); } remove { remove_FilterFigure(value); } }
		event _DVdrawEvents_FilterPointEventHandler _DVdrawEvents_Event.FilterPoint { add { add_FilterPoint(value); } remove { remove_FilterPoint(value); } }
		event _DVdrawEvents_GetGripPointsEventHandler _DVdrawEvents_Event.GetGripPoints { add { add_GetGripPoints(value); } remove { remove_GetGripPoints(value); } }
		event _DVdrawEvents_GetOpenFileFilterFormatEventHandler _DVdrawEvents_Event.GetOpenFileFilterFormat { add { add_GetOpenFileFilterFormat(value); } remove { remove_GetOpenFileFilterFormat(value); } }
		event _DVdrawEvents_GetPasswordEventHandler _DVdrawEvents_Event.GetPassword { add { add_GetPassword(value); } remove { remove_GetPassword(value); } }
		event _DVdrawEvents_GetSaveFileFilterFormatEventHandler _DVdrawEvents_Event.GetSaveFileFilterFormat { add { add_GetSaveFileFilterFormat(value); } remove { remove_GetSaveFileFilterFormat(value); } }
		event _DVdrawEvents_IsValidOpenFormatEventHandler _DVdrawEvents_Event.IsValidOpenFormat { add { add_IsValidOpenFormat(value); } remove { remove_IsValidOpenFormat(value); } }
		event _DVdrawEvents_JobEndEventHandler _DVdrawEvents_Event.JobEnd { add { add_JobEnd(value); } remove { remove_JobEnd(value); } }
		event _DVdrawEvents_JobErrorEventHandler _DVdrawEvents_Event.JobError { add { add_JobError(value); } remove { remove_JobError(value); } }
		event _DVdrawEvents_JobPromptEventHandler _DVdrawEvents_Event.JobPrompt { add { add_JobPrompt(value); } remove { remove_JobPrompt(value); } }
		event _DVdrawEvents_JobStartEventHandler _DVdrawEvents_Event.JobStart { add { add_JobStart(value); } remove { remove_JobStart(value); } }
		event _DVdrawEvents_LeftMouseButtonDownEventHandler _DVdrawEvents_Event.LeftMouseButtonDown { add { add_LeftMouseButtonDown(value); } remove { remove_LeftMouseButtonDown(value); } }

		/// <summary>
		/// Stores the event source as a connection point container; an object that does not
		/// implement IConnectionPointContainer makes this cast throw InvalidCastException. No
		/// connection point is looked up here; that waits for the first subscription.
		/// </summary>
		public _DVdrawEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) container;
		}

		/// <summary>
		/// GC.SuppressFinalize keeps the garbage collector from running the finalizer for this
		/// object.
		/// </summary>
		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}

	}
}
