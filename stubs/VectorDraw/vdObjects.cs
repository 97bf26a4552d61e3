// Stand-in for the outside CAD engine (not the engine itself): VectorDraw.Professional.vdObjects.vdDocument,
// a plain drawing document that holds what OpenVDF puts in it. No drawing, undo or progress display:
// those members only keep their state.
using System;
using System.Collections.Generic;
using System.Drawing;
using VectorDraw.Professional.vdCollections;

namespace VectorDraw.Professional.vdObjects
{
    public class vdDocument
    {
        public vdLayout Model = new vdLayout();
        public vdBlocks Blocks = new vdBlocks();
        public vdTextstyles TextStyles = new vdTextstyles();
        public vdImages Images = new vdImages();
        public vdPalette Palette = new vdPalette();
        public Color Background = Color.Black;

        public bool DisableExternalReferencesLoad;
        public bool MirrorText = true;

        public Stack<bool> FreezeActionsStack = new Stack<bool>();
        public vdUndoHistory UndoHistory = new vdUndoHistory();
        public vdMeterProgress MeterProgress = new vdMeterProgress();

        /// <summary>Raised by RaiseGenericError: (sender, message).</summary>
        public event Action<string, string> GenericError;

        public void ClearAll()
        {
            Model = new vdLayout();
            Blocks.Clear();
            TextStyles.Clear();
            Images.Clear();
        }

        /// <summary>The stand-in has no default tables to restore.</summary>
        public void EnsureDefaults() { }

        /// <summary>Views are not drawn by the stand-in.</summary>
        public void ZoomExtents() { }

        public void RaiseGenericError(string sender, string message)
        {
            if (GenericError != null) GenericError(sender, message);
        }
    }

    public class vdLayout
    {
        public vdEntities Entities = new vdEntities();
        public Color BkColorEx = Color.Empty;
    }

    public class vdPalette
    {
        public Color Forground = Color.White;
    }

    public class vdUndoHistory
    {
        private readonly Stack<bool> enable = new Stack<bool>();

        public bool Enabled = true;

        public void PushEnable(bool value) { enable.Push(Enabled); Enabled = value; }
        public void PopEnable() { if (enable.Count > 0) Enabled = enable.Pop(); }
    }

    public class vdMeterProgress
    {
        public string Message;
        public double Percent;
        public bool Running;

        public void start(string message, int limit) { Message = message; Percent = 0; Running = true; }
        public void SetProgressBarPercent(double percent) { Percent = percent; }
        public void stop() { Running = false; }
    }
}
