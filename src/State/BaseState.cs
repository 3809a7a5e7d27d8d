/*
 * Base class for the module's modes. It holds the shared ModuleContext, and subclasses override
 * the marker switch and the frame and marker-found callbacks, whose default versions do nothing.
 */
using System;
using System.Collections.Generic;
using norraRia.easyMarker.Model;

namespace norraRia.easyMarker.State
{
    public abstract class BaseState : IDisposable
    {
        protected ModuleContext _context;



        public abstract bool RecognizeMarkers { get; }


        /// <summary>
        /// Returns true by default, and CalibrationState overrides it to return false.
        /// </summary>
        public virtual bool FilterRecognizedMarkersByRadius { get { return true; } }
        

        public BaseState(ModuleContext context)
        {
            _context = context;
        }




        public virtual void Dispose() { }
        public virtual void CameraImageUpdated(CameraImage cameraImage, IEnumerable<Marker> markers) { }
			public virtual void CurrentMarkerFound(Interop.eMVector markerPosition) { }
    }
}
