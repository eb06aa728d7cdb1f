/*
 * Modal form that lists discovered hosts so the user can pick one. The caller shows it, reads
 * SelectedHost after an OK result and then disposes it. OK is enabled only while a list entry is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VixenPPC2k3
{
    class HostSelectDialog : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listBoxHosts;
        private System.Windows.Forms.CheckBox checkBoxDefault;
        private System.Windows.Forms.Button buttonOK;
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
            this.listBoxHosts = new System.Windows.Forms.ListBox();
            this.checkBoxDefault = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(15, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 20);
            this.label1.Text = "Please select a host";
            // 
            // listBoxHosts
            // 
            this.listBoxHosts.Location = new System.Drawing.Point(15, 39);
            this.listBoxHosts.Name = "listBoxHosts";
            this.listBoxHosts.Size = new System.Drawing.Size(290, 114);
            this.listBoxHosts.TabIndex = 1;
            this.listBoxHosts.SelectedIndexChanged += new System.EventHandler(this.listBoxHosts_SelectedIndexChanged);
            // 
            // checkBoxDefault
            // 
            this.checkBoxDefault.Enabled = false;
            this.checkBoxDefault.Location = new System.Drawing.Point(15, 157);
            this.checkBoxDefault.Name = "checkBoxDefault";
            this.checkBoxDefault.Size = new System.Drawing.Size(290, 20);
            this.checkBoxDefault.TabIndex = 2;
            this.checkBoxDefault.Text = "Make this my default host (not implemented)";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(155, 188);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(72, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(233, 188);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            // 
            // HostSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxDefault);
            this.Controls.Add(this.listBoxHosts);
            this.Controls.Add(this.label1);
            this.MinimizeBox = false;
            this.Name = "HostSelectDialog";
            this.Text = "HostSelectDialog";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Adds the hosts in list order. The list is read only here, so later changes to hostList
        /// do not show in the dialog.
        /// </summary>
        public HostSelectDialog(List<Host> hostList)
        {
            InitializeComponent();
            foreach (Host host in hostList)
            {
                listBoxHosts.Items.Add(host);
            }
        }

        public Host SelectedHost
        {
            get
            {
                if (listBoxHosts.SelectedIndex == -1)
                    return null;

                return (Host)listBoxHosts.SelectedItem;
            }
        }

        public bool Default
        {
            get
            {
                return checkBoxDefault.Checked;
            }
        }

        /// <summary>
        /// Runs on every selection change, including a clear back to -1, which disables OK again.
        /// </summary>
        private void listBoxHosts_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = listBoxHosts.SelectedIndex != -1;
        }
    }
}
