using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace norraRia.easyMarker.UI
{
    public partial class BasicVideoControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
 
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
 
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _cameraImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(_cameraImage)).BeginInit();
            this.SuspendLayout();
            // 
            // cameraImage
            // 
            _cameraImage.Location = new System.Drawing.Point(0, 0);
            _cameraImage.Name = "_cameraImage";
            // Mono draws no image in a picture box without a border.
            _cameraImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _cameraImage.Size = new System.Drawing.Size(394, 286);
            _cameraImage.TabIndex = 0;
            _cameraImage.TabStop = false;
            _cameraImage.MouseClick += new System.Windows.Forms.MouseEventHandler(_cameraImage_MouseClick);
            // 
            // BasicVideoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(_cameraImage);
            this.Name = "BasicVideoControl";
            this.Size = new System.Drawing.Size(397, 289);
            ((System.ComponentModel.ISupportInitialize)(_cameraImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox _cameraImage;
    }
}
