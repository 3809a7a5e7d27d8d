using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace norraRia.easyMarker.UI
{
    /// <summary>
    /// This control is displayed when there's no video available in 
    /// <see cref="VideoView"/>.
    /// </summary>
    public class VideoNotAvailableControl : BaseVideoControl
    {
        /// <summary>
        /// Overrides the default constructor to initialize component resources.
        /// </summary>
        public VideoNotAvailableControl()
        {
            // Creates the label and applies its text and layout from this type's localized
            // resources.
            this.InitializeComponent();
        }

        /// <summary>
        /// Overrides the dispose method to get rid of the components created in
        /// this class.
        /// </summary>
        /// <param name="disposing">use <c>true</c> to indicate that this
        /// function is called through <see cref="IDisposable"/> interface,
        /// <c>false</c> to indicate the object is being destructed by GC.</param>
        protected override void Dispose (bool disposing)
        {
            // The null check lets Dispose run even when no component container was created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose ();
            }
            base.Dispose (disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Rebuilds the visual part of the component to adopt it to changes in resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (VideoNotAvailableControl));
            this.label1 = new System.Windows.Forms.Label ();
            this.SuspendLayout ();
            // 
            // label1
            // 
            resources.ApplyResources (this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // $this
            // 
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add (this.label1);
            this.Name = "VideoNotAvailableControl";
            this.ResumeLayout (false);
        }
    }
}
