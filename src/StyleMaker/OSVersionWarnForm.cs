/*
 * A fixed-size warning dialog built in InitializeComponent from localized resources. Its single OK
 * button is both the accept and the cancel button, so Enter and Escape both close it with
 * DialogResult.OK. Clicking the link opens the requirements page.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace StyleMaker
{
	public partial class OSVersionWarnForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label warning_label;
		private System.Windows.Forms.LinkLabel requirements_link;
		private System.Windows.Forms.Button ok_button;
		private System.ComponentModel.Container components = null;

		public OSVersionWarnForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Opens the system requirements page, the REQUIREMENTS address of the application settings.
		/// </summary>
		private void RequirementsLabelClicked(object sender, EventArgs e)
		{
			NativeMethods.OpenTopicUrl("REQUIREMENTS");
		}

		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}

		/// <summary>
		/// A managed dispose releases the designer container and then the base form, and finally
		/// still runs base.Dispose(true) if that throws. The finalizer path skips the container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OSVersionWarnForm));
			this.ok_button = new System.Windows.Forms.Button();
			this.warning_label = new System.Windows.Forms.Label();
			this.requirements_link = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			resources.ApplyResources(this.ok_button, "ok_button");
			this.ok_button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok_button.Name = "ok_button";
			this.ok_button.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.warning_label, "warning_label");
			this.warning_label.Name = "warning_label";
			resources.ApplyResources(this.requirements_link, "requirements_link");
			this.requirements_link.Name = "requirements_link";
			this.requirements_link.TabStop = true;
			this.requirements_link.Click += new System.EventHandler(RequirementsLabelClicked);
			this.AcceptButton = this.ok_button;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.ok_button;
			this.ControlBox = false;
			this.Controls.Add(this.requirements_link);
			this.Controls.Add(this.warning_label);
			this.Controls.Add(this.ok_button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OSVersionWarnForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}
}
