/*
 * Modal form that lists candidate client addresses so the user can pick one. Select closes it with
 * OK and Cancel closes it with Cancel, and the caller reads SelectedAddress afterwards.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

namespace VixenPPC2k3
{
    class IPSelectDialog : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listBoxAddresses;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Button buttonCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.listBoxAddresses = new System.Windows.Forms.ListBox();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(305, 34);
            this.label1.Text = "Please select which address should be used for this client";
            // 
            // listBoxAddresses
            // 
            this.listBoxAddresses.Location = new System.Drawing.Point(20, 57);
            this.listBoxAddresses.Name = "listBoxAddresses";
            this.listBoxAddresses.Size = new System.Drawing.Size(196, 128);
            this.listBoxAddresses.TabIndex = 1;
            // 
            // buttonSelect
            // 
            this.buttonSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSelect.Location = new System.Drawing.Point(235, 57);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(72, 23);
            this.buttonSelect.TabIndex = 2;
            this.buttonSelect.Text = "Select";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(235, 83);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // IPSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(337, 214);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.listBoxAddresses);
            this.Controls.Add(this.label1);
            this.MinimizeBox = false;
            this.Name = "IPSelectDialog";
            this.Text = "Select Address";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;

        public IPSelectDialog(IPAddress[] addresses)
        {
            InitializeComponent();
            foreach (IPAddress ipAddr in addresses)
            {
                listBoxAddresses.Items.Add(ipAddr);
            }
        }

        /// <summary>
        /// Null when nothing is selected. This can happen even after Select, because Select is
        /// never disabled, and the caller then keeps its default address.
        /// </summary>
        public IPAddress SelectedAddress
        {
            get
            {
                if (listBoxAddresses.SelectedIndex == -1)
                    return null;

                return (IPAddress)listBoxAddresses.SelectedItem;
            }
        }
    }
}
