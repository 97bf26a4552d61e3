/*
 * Offers a handler the object about to become active, typed as plain object so any kind can be
 * passed, together with a bool cancel that the handler can flip on this shared instance.
 */
using System;

namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when the active object is changed
    /// </summary>
    public class _DVdrawEvents_SelectedObjectChangeEvent
    {
        /// <summary>
        /// the new Object which is set to be active , it can be a vdFigure generally
        /// </summary>
        public object newObject;
        /// <summary>
        /// set this member  as true and this will stop the active assignment
        /// </summary>
        public bool cancel;

        /// <param name="newObject">the new Object which is set to be active , it can be a vdFigure generally</param>
        /// <param name="cancel">set this member  as true and this will stop the active assignment</param>
        public _DVdrawEvents_SelectedObjectChangeEvent(object newObject, bool cancel)
        {
            this.newObject = newObject;
            // The initial cancel comes from the raiser; a handler that does nothing leaves it as
            // passed.
            this.cancel = cancel;
        }
    }
}
