using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;
using VelnetoForms;
using DevcapsLib;
using JSEmanaged;

namespace PaperManagementApplication
{
    /// <summary>
    /// These delegates carry no payload beyond plain EventArgs; the clipboard events only signal
    /// that the action was requested.
    /// </summary>
    public delegate void CutToClipBrdDelegate (object from, EventArgs args);
    public delegate void CopyToClipBrdDelegate (object from, EventArgs args);
    public delegate void PasteFromClipBrdDelegate (object from, EventArgs args);
    public delegate void paperCatChangedEventHandler(object from, PaperCatChangedEventArgs args);
    public delegate void PPDChangedEventHandler(object from, PPDChangedEventArgs args);
    public delegate void mergeCatSizesEventHandler(object from, MergeCatSizesEventArgs args);
    public delegate void mergePPDSizesEventHandler(object from, MergePPDSizesEventArgs args);

    /// <summary>
    /// Every event is backed by a static field, so a handler added through any window is raised by
    /// any instance of this class, and one issuer can broadcast to every subscribed form.
    /// </summary>
    public class MultiCastEventIssuer  // class used to generate multicast events when any form on the main container form raises an event
    {
        /// <summary>
        /// Handlers stay registered until removed, so a form that subscribes must unsubscribe when
        /// it closes or it will keep receiving events.
        /// </summary>
        private static event CutToClipBrdDelegate _cutToClipBrdEvent;
        public static event CutToClipBrdDelegate cutToClipBrdEvent
        {
            add { _cutToClipBrdEvent += value; }
            remove { _cutToClipBrdEvent -= value; }
        }
        /// <summary>
        /// Each raiser passes this issuer as the sender, not the form that asked for the event.
        /// </summary>
        public void onCutToClipBrdEvent(EventArgs args)
        {
            if (_cutToClipBrdEvent != null)
                _cutToClipBrdEvent(this, args);
        }

        private static event CopyToClipBrdDelegate _copyToClipBrdEvent;
        public static event CopyToClipBrdDelegate copyToClipBrdEvent
        {
            add { _copyToClipBrdEvent += value; }
            remove { _copyToClipBrdEvent -= value; }
        }
        public void onCopyToClipBrdEvent(EventArgs args)
        {
            if (_copyToClipBrdEvent != null)
                _copyToClipBrdEvent(this, args);
        }

        private static event PasteFromClipBrdDelegate _pasteFromClipBrdEvent;
        public static event PasteFromClipBrdDelegate pasteFromClipBrdEvent
        {
            add { _pasteFromClipBrdEvent += value; }
            remove { _pasteFromClipBrdEvent -= value; }
        }
        public void onPasteFromClipBrdEvent(EventArgs args)
        {
            if (_pasteFromClipBrdEvent != null)
                _pasteFromClipBrdEvent(this, args);
        }

        private static event paperCatChangedEventHandler _paperCatChangedEvent;
        public static event paperCatChangedEventHandler paperCatChangedEvent
        {
            add { _paperCatChangedEvent += value; }
            remove { _paperCatChangedEvent -= value; }
        }
        /// <summary>
        /// The from argument is ignored; handlers always receive this issuer as the sender.
        /// </summary>
        public void onpaperCatChangedEvent(object from, PaperCatChangedEventArgs args)
        {
            if (_paperCatChangedEvent != null)
                _paperCatChangedEvent(this, args);
        }

        private static event PPDChangedEventHandler _PPDChangedEvent;
        public static event PPDChangedEventHandler PPDChangedEvent
        {
            add { _PPDChangedEvent += value; }
            remove { _PPDChangedEvent -= value; }
        }
        public void onPPDChangedEvent(object from, PPDChangedEventArgs args)
        {
            if (_PPDChangedEvent != null)
                _PPDChangedEvent(this, args);
        }

        private static event mergeCatSizesEventHandler _mergeCatSizesEvent;
        public static event mergeCatSizesEventHandler mergeCatSizesEvent
        {
            add { _mergeCatSizesEvent += value; }
            remove { _mergeCatSizesEvent -= value; }
        }
        public void onmergeCatSizesEvent(object from, MergeCatSizesEventArgs args)
        {
            if (_mergeCatSizesEvent != null)
                _mergeCatSizesEvent(this, args);
        }

        private static event mergePPDSizesEventHandler _mergePPDSizesEvent;
        public static event mergePPDSizesEventHandler mergePPDSizesEvent
        {
            add { _mergePPDSizesEvent += value; }
            remove { _mergePPDSizesEvent -= value; }
        }
        public void onmergePPDSizesEvent(object from, MergePPDSizesEventArgs args)
        {
            if (_mergePPDSizesEvent != null)
                _mergePPDSizesEvent(this, args);
        }
    }

    /// <summary>
    /// The list is passed by reference, so handlers see the same list object the raiser holds.
    /// </summary>
    public class PaperCatChangedEventArgs : EventArgs
    {
        public List<PaperSize> PaperCatSizes;
    }
    public class PPDChangedEventArgs : EventArgs
    {
        public List<PaperSize> PPDSizes;
    }
    /// <summary>
    /// Either list may be null if the raiser sets only one of them; handlers should check both.
    /// </summary>
    public class MergeCatSizesEventArgs : EventArgs
    {
        public List<PaperSize> lpapsizeCatToAdd;                        // operation to be performed on the Catalog (MAIN) by settings form - indicates if a paper size has to be added
        public List<PaperSize> lpapsizeCatToDelete;                     // operation to be performed on the Catalog (MAIN) by settings form - indicates if a paper size has to be deleted
    }
    public class MergePPDSizesEventArgs : EventArgs
    {
        public List<PaperSize> lpapsizePpdToAdd;                        // operation to be performed on the PPD (SHEET) by PaperSizeUtilty form - indicates if a paper size has to be added
        public List<PaperSize> lpapsizePpdToDelete;                     // operation to be performed on the PPD (SHEET) by PaperSizeUtilty form - indicates if a paper size has to be deleted
    }
}
