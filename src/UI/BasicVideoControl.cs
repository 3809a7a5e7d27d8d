/*
 * Shows a bitmap in a picture box resized to match it, and forwards clicks on that box, together
 * with the box's size, to the module given at construction.
 */
using System.Drawing;
using System.Windows.Forms;
using norraRia.easyMarker;

namespace norraRia.easyMarker.UI
{
    public partial class BasicVideoControl : BaseVideoControl
    {
        private eMModule _module;
        
        public BasicVideoControl(eMModule module)
        {
            InitializeComponent();
            _module = module;
        }

        /// <summary>
        /// Setting a bitmap resizes the picture box to its width and height. Setting null clears
        /// the image but keeps the last size.
        /// </summary>
        public override Bitmap RenderTargetBitmap
        {
            set
            {
                _cameraImage.Image = value;
                if (value != null)
                {
                    if (_cameraImage.Width != value.Width)
                    {
                        _cameraImage.Width = value.Width;
                    }
                    if (_cameraImage.Height != value.Height)
                    {
                        _cameraImage.Height = value.Height;
                    }
                }
            }
            get
            {
                // Returns null when no image is set or the image is not a Bitmap.
                return _cameraImage.Image as Bitmap;
            }
        }

        private void _cameraImage_MouseClick(object sender, MouseEventArgs e)
        {
            if (_cameraImage == null)
            {
                return;
            }
            // The box size is passed along with the click position.
            _module.videoImageClicked(e.X, e.Y, _cameraImage.Size);
        }
    }
}
