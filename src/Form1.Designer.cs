namespace project_w
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nameBox = new System.Windows.Forms.TextBox();
            this.addressBox = new System.Windows.Forms.TextBox();
            this.hostButton = new System.Windows.Forms.Button();
            this.joinButton = new System.Windows.Forms.Button();
            this.practiceButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.hostTimer = new System.Windows.Forms.Timer(this.components);
            this.joinTimer = new System.Windows.Forms.Timer(this.components);
            this.nameBox.Location = new System.Drawing.Point(12, 12);
            this.nameBox.Name = "nameBox";
            this.nameBox.Size = new System.Drawing.Size(246, 20);
            this.nameBox.Text = "Player";
            this.addressBox.Location = new System.Drawing.Point(12, 38);
            this.addressBox.Name = "addressBox";
            this.addressBox.Size = new System.Drawing.Size(246, 20);
            this.addressBox.Text = "localhost";
            this.hostButton.Location = new System.Drawing.Point(12, 70);
            this.hostButton.Name = "hostButton";
            this.hostButton.Size = new System.Drawing.Size(75, 23);
            this.hostButton.Text = "Host";
            this.hostButton.Click += new System.EventHandler(this.hostButton_Click);
            this.joinButton.Location = new System.Drawing.Point(97, 70);
            this.joinButton.Name = "joinButton";
            this.joinButton.Size = new System.Drawing.Size(75, 23);
            this.joinButton.Text = "Join";
            this.joinButton.Click += new System.EventHandler(this.joinButton_Click);
            this.practiceButton.Location = new System.Drawing.Point(182, 70);
            this.practiceButton.Name = "practiceButton";
            this.practiceButton.Size = new System.Drawing.Size(75, 23);
            this.practiceButton.Text = "Practice";
            this.practiceButton.Click += new System.EventHandler(this.practiceButton_Click);
            this.statusLabel.Location = new System.Drawing.Point(12, 104);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(246, 40);
            this.statusLabel.Text = "Your name and the host's address, then Host, Join or Practice.";
            this.hostTimer.Interval = 50;
            this.hostTimer.Tick += new System.EventHandler(this.hostTimer_Tick);
            this.joinTimer.Interval = 50;
            this.joinTimer.Tick += new System.EventHandler(this.joinTimer_Tick);
            this.ClientSize = new System.Drawing.Size(270, 150);
            this.Controls.Add(this.nameBox);
            this.Controls.Add(this.addressBox);
            this.Controls.Add(this.hostButton);
            this.Controls.Add(this.joinButton);
            this.Controls.Add(this.practiceButton);
            this.Controls.Add(this.statusLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(820, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Lobby";
        }

        #endregion

        private System.Windows.Forms.TextBox nameBox;
        private System.Windows.Forms.TextBox addressBox;
        private System.Windows.Forms.Button hostButton;
        private System.Windows.Forms.Button joinButton;
        private System.Windows.Forms.Button practiceButton;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Timer hostTimer;
        private System.Windows.Forms.Timer joinTimer;
    }
}
