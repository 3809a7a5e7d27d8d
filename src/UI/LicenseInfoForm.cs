using System.Windows.Forms;

namespace norraRia.easyMarker.UI
{
	/// <summary>
	/// Lists what the last licence validation found.
	/// </summary>
	public class LicenseInfoForm : Form
	{
		private ListBox _messages;
		private Button _ok;

		public LicenseInfoForm(string[] messages)
		{
			InitializeComponent();
			_messages.Items.AddRange(messages);
		}

		/// <summary>
		/// Applies the layout and texts from this type's localized resources.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseInfoForm));
			this._messages = new System.Windows.Forms.ListBox();
			this._ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _messages
			// 
			resources.ApplyResources(this._messages, "_messages");
			this._messages.Name = "_messages";
			// 
			// _ok
			// 
			resources.ApplyResources(this._ok, "_ok");
			this._ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._ok.Name = "_ok";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AcceptButton = this._ok;
			this.Controls.Add(this._messages);
			this.Controls.Add(this._ok);
			this.Name = "LicenseInfoForm";
			this.ResumeLayout(false);
		}
	}
}
