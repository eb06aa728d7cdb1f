/*
 * Connects the form to Network's static events before any discovery runs. The constructor
 * subscribes, Load calls Network.Connect and FormClosed calls Network.Close, so every status
 * message or connection raised after loading already has a handler.
 */
using System;
using System.Windows.Forms;

namespace VixenPPC2k3
{
    /// <summary>
    /// The main window. Its label shows each Network.Status message and its title the host's
    /// address once connected. Discovery starts when the window has loaded and ends when it
    /// closes.
    /// </summary>
    class MainForm : Form
    {
        private System.Windows.Forms.Label labelStatus;

        private void InitializeComponent()
        {
            this.labelStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(15, 16);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(290, 20);
            this.labelStatus.Text = "Looking for a host";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.Controls.Add(this.labelStatus);
            this.Name = "MainForm";
            this.Text = "Not connected";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.ResumeLayout(false);

        }

        public MainForm()
        {
            // InitializeComponent has to run before the subscriptions, because Network_Status
            // writes to labelStatus, which it creates.
            InitializeComponent();
            Network.Status += new Network.OnStatus(Network_Status);
            Network.Connected += new Network.OnConnect(Network_Connected);
        }

        private void Network_Status(String message)
        {
            labelStatus.Text = message;
        }

        private void Network_Connected()
        {
            this.Text = Network.HostAddress.ToString();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            Network.Connect();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Network.Close();
        }
    }
}
