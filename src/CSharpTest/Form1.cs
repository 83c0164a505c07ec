/*
 * Windows Forms front end for a USB scanner driven through the static VerifierNative calls. It
 * registers connect, disconnect and live image callbacks, initializes the device, copies its image
 * size, inversion, flip and rotation settings into controls, and draws retrieved frames into a
 * panel. Device events reach the form through VerifierCB and are routed to ConnectVerifier,
 * DisconnectVerifier and GetVerifierImage; these use Invoke or BeginInvoke to put UI work on the
 * UI thread when needed. The static InitializeComponentComplete flag is false until Load and is
 * cleared again on close, so those paths do nothing outside that window. Native failures are
 * written by status name to the log list, and exceptions in handlers are shown in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CSharpTest
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button GoLiveBtn;
        /// <summary>
        /// Panel with no child controls: frames are painted straight onto its window handle by
        /// UpdateImageWindow, and its Size is recomputed from the scanner image size.
        /// </summary>
        private System.Windows.Forms.Panel ImageWindow;
        private System.Windows.Forms.Button InitScannerBtn;
        private System.Windows.Forms.Button SaveImageBtn;
        private System.Windows.Forms.GroupBox ImageSizeGroupBox;
        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.Label labelHeight;
        /// <summary>
        /// Filled from USB_GetImageSize and parsed as Int16 by ChangeSizeBtn_Click; with MaxLength
        /// 4, any numeric entry fits the Int16 range.
        /// </summary>
        private System.Windows.Forms.TextBox WidthTextBox;
        private System.Windows.Forms.TextBox HeightTextBox;
        private System.Windows.Forms.Button ChangeSizeBtn;
        private System.Windows.Forms.GroupBox GeometryGroupBox;
        private System.Windows.Forms.GroupBox RotationGroupBox;
        private System.Windows.Forms.RadioButton Rotate270RadioButton;
        private System.Windows.Forms.RadioButton Rotate180RadioButton;
        private System.Windows.Forms.RadioButton Rotate90RadioButton;
        private System.Windows.Forms.RadioButton Rotate0RadioButton;
        private System.Windows.Forms.CheckBox InvertCheckBox;
        private System.Windows.Forms.CheckBox FlipVertCheckBox;
        private System.Windows.Forms.CheckBox FlipHorzCheckBox;
        /// <summary>
        /// Shows the detected scanner name followed by its raw product code, or a status text;
        /// EnableControls never changes it.
        /// </summary>
        private System.Windows.Forms.TextBox ScannerName;
        private System.Windows.Forms.Button CaptureBtn;
        private System.Windows.Forms.Button SaveSettingsBtn;
        private System.Windows.Forms.Label labelLog;
        /// <summary>
        /// Written only through LogEvent, which caps how far it grows.
        /// </summary>
        private System.Windows.Forms.ListBox listBoxLog;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;

        /// <summary>
        /// Static, so every Form1 instance shares it. It is true only between Load and FormClosed,
        /// and the connect, disconnect, image and paint paths return early while it is false.
        /// </summary>
        private static bool InitializeComponentComplete;
        /// <summary>
        /// Its delegates are passed to the native layer in the constructor and in GoLiveBtn_Click,
        /// and its events drive the VerifierCB_On handlers below.
        /// </summary>
        private SolleLor.Verifiercallback VerifierCB;
        /// <summary>
        /// Frame drawn by UpdateImageWindow. GetVerifierImage replaces it, and the constructor and
        /// DisconnectVerifier set it to a blank 64x64 8-bit indexed bitmap.
        /// </summary>
        private Bitmap bmpImage;
        private Stopwatch stopWatch;
        /// <summary>
        /// Set after USB_SetLiveMode(true) succeeds and cleared by capture and by close;
        /// ImageWindow_Paint skips redrawing while it is true.
        /// </summary>
        private bool m_bLiveMode;

        /// <summary>
        /// Delegate types used with Invoke so these methods can run on the UI thread when reached
        /// from a device callback; out values come back through the Invoke argument array.
        /// </summary>
        public delegate void EnableControlsDlgsDelegate(bool bEnable);
        public delegate void InitializeDlgsDelegate(out bool bError);
        public delegate void InitializeScannerDelegate(out bool bError);
        public delegate void UninitializeScannerDelegate(out bool bError);
        public delegate void UpdateImageWindowDelegate();

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components owns the two image lists created in InitializeComponent, so they are
            // released only on a managed dispose.
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.GoLiveBtn = new System.Windows.Forms.Button();
            this.ImageWindow = new System.Windows.Forms.Panel();
            this.InitScannerBtn = new System.Windows.Forms.Button();
            this.SaveImageBtn = new System.Windows.Forms.Button();
            this.ImageSizeGroupBox = new System.Windows.Forms.GroupBox();
            this.labelWidth = new System.Windows.Forms.Label();
            this.labelHeight = new System.Windows.Forms.Label();
            this.WidthTextBox = new System.Windows.Forms.TextBox();
            this.HeightTextBox = new System.Windows.Forms.TextBox();
            this.ChangeSizeBtn = new System.Windows.Forms.Button();
            this.GeometryGroupBox = new System.Windows.Forms.GroupBox();
            this.FlipVertCheckBox = new System.Windows.Forms.CheckBox();
            this.FlipHorzCheckBox = new System.Windows.Forms.CheckBox();
            this.InvertCheckBox = new System.Windows.Forms.CheckBox();
            this.RotationGroupBox = new System.Windows.Forms.GroupBox();
            this.Rotate270RadioButton = new System.Windows.Forms.RadioButton();
            this.Rotate180RadioButton = new System.Windows.Forms.RadioButton();
            this.Rotate90RadioButton = new System.Windows.Forms.RadioButton();
            this.Rotate0RadioButton = new System.Windows.Forms.RadioButton();
            this.ScannerName = new System.Windows.Forms.TextBox();
            this.CaptureBtn = new System.Windows.Forms.Button();
            this.SaveSettingsBtn = new System.Windows.Forms.Button();
            this.labelLog = new System.Windows.Forms.Label();
            this.listBoxLog = new System.Windows.Forms.ListBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.ImageSizeGroupBox.SuspendLayout();
            this.GeometryGroupBox.SuspendLayout();
            this.RotationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // GoLiveBtn
            // 
            this.GoLiveBtn.Enabled = false;
            this.GoLiveBtn.Location = new System.Drawing.Point(18, 206);
            this.GoLiveBtn.Name = "GoLiveBtn";
            this.GoLiveBtn.Size = new System.Drawing.Size(90, 23);
            this.GoLiveBtn.TabIndex = 0;
            this.GoLiveBtn.Text = "Go Live (1)";
            this.GoLiveBtn.UseVisualStyleBackColor = true;
            this.GoLiveBtn.Click += new System.EventHandler(this.GoLiveBtn_Click);
            // 
            // ImageWindow
            // 
            this.ImageWindow.Location = new System.Drawing.Point(241, 12);
            this.ImageWindow.Name = "ImageWindow";
            this.ImageWindow.Size = new System.Drawing.Size(330, 290);
            this.ImageWindow.TabIndex = 40;
            this.ImageWindow.Paint += new System.Windows.Forms.PaintEventHandler(this.ImageWindow_Paint);
            // 
            // InitScannerBtn
            // 
            this.InitScannerBtn.Location = new System.Drawing.Point(129, 231);
            this.InitScannerBtn.Name = "InitScannerBtn";
            this.InitScannerBtn.Size = new System.Drawing.Size(90, 23);
            this.InitScannerBtn.TabIndex = 3;
            this.InitScannerBtn.Text = "Init Scanner";
            this.InitScannerBtn.UseVisualStyleBackColor = true;
            this.InitScannerBtn.Click += new System.EventHandler(this.InitScannerBtn_Click);
            // 
            // SaveImageBtn
            // 
            this.SaveImageBtn.Enabled = false;
            this.SaveImageBtn.Location = new System.Drawing.Point(18, 231);
            this.SaveImageBtn.Name = "SaveImageBtn";
            this.SaveImageBtn.Size = new System.Drawing.Size(89, 23);
            this.SaveImageBtn.TabIndex = 2;
            this.SaveImageBtn.Text = "Save Image (3)";
            this.SaveImageBtn.UseVisualStyleBackColor = true;
            this.SaveImageBtn.Click += new System.EventHandler(this.SaveImageBtn_Click);
            // 
            // ImageSizeGroupBox
            // 
            this.ImageSizeGroupBox.Controls.Add(this.labelWidth);
            this.ImageSizeGroupBox.Controls.Add(this.labelHeight);
            this.ImageSizeGroupBox.Controls.Add(this.WidthTextBox);
            this.ImageSizeGroupBox.Controls.Add(this.HeightTextBox);
            this.ImageSizeGroupBox.Controls.Add(this.ChangeSizeBtn);
            this.ImageSizeGroupBox.Location = new System.Drawing.Point(12, 120);
            this.ImageSizeGroupBox.Name = "ImageSizeGroupBox";
            this.ImageSizeGroupBox.Size = new System.Drawing.Size(216, 53);
            this.ImageSizeGroupBox.TabIndex = 20;
            this.ImageSizeGroupBox.TabStop = false;
            this.ImageSizeGroupBox.Text = "Image Size";
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new System.Drawing.Point(6, 14);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(35, 13);
            this.labelWidth.TabIndex = 21;
            this.labelWidth.Text = "Width";
            // 
            // labelHeight
            // 
            this.labelHeight.AutoSize = true;
            this.labelHeight.Location = new System.Drawing.Point(62, 14);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(38, 13);
            this.labelHeight.TabIndex = 23;
            this.labelHeight.Text = "Height";
            // 
            // WidthTextBox
            // 
            this.WidthTextBox.Enabled = false;
            this.WidthTextBox.Location = new System.Drawing.Point(6, 28);
            this.WidthTextBox.MaxLength = 4;
            this.WidthTextBox.Name = "WidthTextBox";
            this.WidthTextBox.Size = new System.Drawing.Size(46, 20);
            this.WidthTextBox.TabIndex = 22;
            // 
            // HeightTextBox
            // 
            this.HeightTextBox.Enabled = false;
            this.HeightTextBox.Location = new System.Drawing.Point(63, 28);
            this.HeightTextBox.MaxLength = 4;
            this.HeightTextBox.Name = "HeightTextBox";
            this.HeightTextBox.Size = new System.Drawing.Size(43, 20);
            this.HeightTextBox.TabIndex = 24;
            // 
            // ChangeSizeBtn
            // 
            this.ChangeSizeBtn.Enabled = false;
            this.ChangeSizeBtn.Location = new System.Drawing.Point(117, 27);
            this.ChangeSizeBtn.Name = "ChangeSizeBtn";
            this.ChangeSizeBtn.Size = new System.Drawing.Size(90, 23);
            this.ChangeSizeBtn.TabIndex = 25;
            this.ChangeSizeBtn.Text = "Change";
            this.ChangeSizeBtn.UseVisualStyleBackColor = true;
            this.ChangeSizeBtn.Click += new System.EventHandler(this.ChangeSizeBtn_Click);
            // 
            // GeometryGroupBox
            // 
            this.GeometryGroupBox.Controls.Add(this.FlipVertCheckBox);
            this.GeometryGroupBox.Controls.Add(this.FlipHorzCheckBox);
            this.GeometryGroupBox.Controls.Add(this.InvertCheckBox);
            this.GeometryGroupBox.Location = new System.Drawing.Point(12, 35);
            this.GeometryGroupBox.Name = "GeometryGroupBox";
            this.GeometryGroupBox.Size = new System.Drawing.Size(120, 84);
            this.GeometryGroupBox.TabIndex = 5;
            this.GeometryGroupBox.TabStop = false;
            this.GeometryGroupBox.Text = "Geometry";
            // 
            // FlipVertCheckBox
            // 
            this.FlipVertCheckBox.AutoSize = true;
            this.FlipVertCheckBox.Enabled = false;
            this.FlipVertCheckBox.Location = new System.Drawing.Point(10, 57);
            this.FlipVertCheckBox.Name = "FlipVertCheckBox";
            this.FlipVertCheckBox.Size = new System.Drawing.Size(80, 17);
            this.FlipVertCheckBox.TabIndex = 8;
            this.FlipVertCheckBox.Text = "Flip Vertical";
            this.FlipVertCheckBox.UseVisualStyleBackColor = true;
            this.FlipVertCheckBox.CheckedChanged += new System.EventHandler(this.FlipVertCheckBox_CheckedChanged);
            // 
            // FlipHorzCheckBox
            // 
            this.FlipHorzCheckBox.AutoSize = true;
            this.FlipHorzCheckBox.Enabled = false;
            this.FlipHorzCheckBox.Location = new System.Drawing.Point(10, 39);
            this.FlipHorzCheckBox.Name = "FlipHorzCheckBox";
            this.FlipHorzCheckBox.Size = new System.Drawing.Size(92, 17);
            this.FlipHorzCheckBox.TabIndex = 7;
            this.FlipHorzCheckBox.Text = "Flip Horizontal";
            this.FlipHorzCheckBox.UseVisualStyleBackColor = true;
            this.FlipHorzCheckBox.CheckedChanged += new System.EventHandler(this.FlipHorzCheckBox_CheckedChanged);
            // 
            // InvertCheckBox
            // 
            this.InvertCheckBox.AutoSize = true;
            this.InvertCheckBox.Enabled = false;
            this.InvertCheckBox.Location = new System.Drawing.Point(10, 21);
            this.InvertCheckBox.Name = "InvertCheckBox";
            this.InvertCheckBox.Size = new System.Drawing.Size(53, 17);
            this.InvertCheckBox.TabIndex = 6;
            this.InvertCheckBox.Text = "Invert";
            this.InvertCheckBox.UseVisualStyleBackColor = true;
            this.InvertCheckBox.CheckedChanged += new System.EventHandler(this.InvertCheckBox_CheckedChanged);
            // 
            // RotationGroupBox
            // 
            this.RotationGroupBox.Controls.Add(this.Rotate270RadioButton);
            this.RotationGroupBox.Controls.Add(this.Rotate180RadioButton);
            this.RotationGroupBox.Controls.Add(this.Rotate90RadioButton);
            this.RotationGroupBox.Controls.Add(this.Rotate0RadioButton);
            this.RotationGroupBox.Location = new System.Drawing.Point(147, 35);
            this.RotationGroupBox.Name = "RotationGroupBox";
            this.RotationGroupBox.Size = new System.Drawing.Size(81, 84);
            this.RotationGroupBox.TabIndex = 10;
            this.RotationGroupBox.TabStop = false;
            this.RotationGroupBox.Text = "Rotation";
            // 
            // Rotate270RadioButton
            // 
            this.Rotate270RadioButton.AutoSize = true;
            this.Rotate270RadioButton.Enabled = false;
            this.Rotate270RadioButton.Location = new System.Drawing.Point(6, 64);
            this.Rotate270RadioButton.Name = "Rotate270RadioButton";
            this.Rotate270RadioButton.Size = new System.Drawing.Size(47, 17);
            this.Rotate270RadioButton.TabIndex = 14;
            this.Rotate270RadioButton.TabStop = true;
            this.Rotate270RadioButton.Text = "270°";
            this.Rotate270RadioButton.UseVisualStyleBackColor = true;
            this.Rotate270RadioButton.CheckedChanged += new System.EventHandler(this.Rotate270RadioButton_CheckedChanged);
            // 
            // Rotate180RadioButton
            // 
            this.Rotate180RadioButton.AutoSize = true;
            this.Rotate180RadioButton.Enabled = false;
            this.Rotate180RadioButton.Location = new System.Drawing.Point(6, 48);
            this.Rotate180RadioButton.Name = "Rotate180RadioButton";
            this.Rotate180RadioButton.Size = new System.Drawing.Size(47, 17);
            this.Rotate180RadioButton.TabIndex = 13;
            this.Rotate180RadioButton.TabStop = true;
            this.Rotate180RadioButton.Text = "180°";
            this.Rotate180RadioButton.UseVisualStyleBackColor = true;
            this.Rotate180RadioButton.CheckedChanged += new System.EventHandler(this.Rotate180RadioButton_CheckedChanged);
            // 
            // Rotate90RadioButton
            // 
            this.Rotate90RadioButton.AutoSize = true;
            this.Rotate90RadioButton.Enabled = false;
            this.Rotate90RadioButton.Location = new System.Drawing.Point(6, 32);
            this.Rotate90RadioButton.Name = "Rotate90RadioButton";
            this.Rotate90RadioButton.Size = new System.Drawing.Size(41, 17);
            this.Rotate90RadioButton.TabIndex = 12;
            this.Rotate90RadioButton.TabStop = true;
            this.Rotate90RadioButton.Text = "90°";
            this.Rotate90RadioButton.UseVisualStyleBackColor = true;
            this.Rotate90RadioButton.CheckedChanged += new System.EventHandler(this.Rotate90RadioButton_CheckedChanged);
            // 
            // Rotate0RadioButton
            // 
            this.Rotate0RadioButton.AutoSize = true;
            this.Rotate0RadioButton.Enabled = false;
            this.Rotate0RadioButton.Location = new System.Drawing.Point(6, 16);
            this.Rotate0RadioButton.Name = "Rotate0RadioButton";
            this.Rotate0RadioButton.Size = new System.Drawing.Size(51, 17);
            this.Rotate0RadioButton.TabIndex = 11;
            this.Rotate0RadioButton.TabStop = true;
            this.Rotate0RadioButton.Text = "None";
            this.Rotate0RadioButton.UseVisualStyleBackColor = true;
            this.Rotate0RadioButton.CheckedChanged += new System.EventHandler(this.Rotate0RadioButton_CheckedChanged);
            // 
            // ScannerName
            // 
            this.ScannerName.Enabled = false;
            this.ScannerName.Location = new System.Drawing.Point(12, 12);
            this.ScannerName.Name = "ScannerName";
            this.ScannerName.Size = new System.Drawing.Size(217, 20);
            this.ScannerName.TabIndex = 4;
            this.ScannerName.TabStop = false;
            // 
            // CaptureBtn
            // 
            this.CaptureBtn.Enabled = false;
            this.CaptureBtn.Location = new System.Drawing.Point(129, 206);
            this.CaptureBtn.Name = "CaptureBtn";
            this.CaptureBtn.Size = new System.Drawing.Size(90, 23);
            this.CaptureBtn.TabIndex = 1;
            this.CaptureBtn.Text = "Capture (2)";
            this.CaptureBtn.UseVisualStyleBackColor = true;
            this.CaptureBtn.Click += new System.EventHandler(this.CaptureBtn_Click);
            // 
            // SaveSettingsBtn
            // 
            this.SaveSettingsBtn.Enabled = false;
            this.SaveSettingsBtn.Location = new System.Drawing.Point(129, 176);
            this.SaveSettingsBtn.Name = "SaveSettingsBtn";
            this.SaveSettingsBtn.Size = new System.Drawing.Size(90, 23);
            this.SaveSettingsBtn.TabIndex = 30;
            this.SaveSettingsBtn.Text = "Save Settings";
            this.SaveSettingsBtn.UseVisualStyleBackColor = true;
            this.SaveSettingsBtn.Click += new System.EventHandler(this.SaveSettingsBtn_Click);
            // 
            // labelLog
            // 
            this.labelLog.AutoSize = true;
            this.labelLog.Location = new System.Drawing.Point(12, 258);
            this.labelLog.Name = "labelLog";
            this.labelLog.Size = new System.Drawing.Size(25, 13);
            this.labelLog.TabIndex = 26;
            this.labelLog.Text = "Log";
            // 
            // listBoxLog
            // 
            this.listBoxLog.BackColor = System.Drawing.SystemColors.Control;
            this.listBoxLog.ColumnWidth = 1500;
            this.listBoxLog.Cursor = System.Windows.Forms.Cursors.Default;
            this.listBoxLog.FormattingEnabled = true;
            this.listBoxLog.HorizontalScrollbar = true;
            this.listBoxLog.Location = new System.Drawing.Point(15, 272);
            this.listBoxLog.Name = "listBoxLog";
            this.listBoxLog.ScrollAlwaysVisible = true;
            this.listBoxLog.Size = new System.Drawing.Size(213, 121);
            this.listBoxLog.TabIndex = 42;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(585, 398);
            this.Controls.Add(this.listBoxLog);
            this.Controls.Add(this.labelLog);
            this.Controls.Add(this.SaveSettingsBtn);
            this.Controls.Add(this.CaptureBtn);
            this.Controls.Add(this.ScannerName);
            this.Controls.Add(this.RotationGroupBox);
            this.Controls.Add(this.GeometryGroupBox);
            this.Controls.Add(this.ImageSizeGroupBox);
            this.Controls.Add(this.SaveImageBtn);
            this.Controls.Add(this.InitScannerBtn);
            this.Controls.Add(this.ImageWindow);
            this.Controls.Add(this.GoLiveBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "Verifier C# Sample";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ImageSizeGroupBox.ResumeLayout(false);
            this.ImageSizeGroupBox.PerformLayout();
            this.GeometryGroupBox.ResumeLayout(false);
            this.GeometryGroupBox.PerformLayout();
            this.RotationGroupBox.ResumeLayout(false);
            this.RotationGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Creates a blank placeholder bitmap so painting has something to draw before any capture,
        /// and logs the executable path, version and company name. It then registers the connect
        /// and disconnect callbacks with the native layer. InitializeComponentComplete is still
        /// false here, so a callback that arrives before Load is ignored.
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            stopWatch = new Stopwatch();
            bmpImage = new Bitmap(64, 64, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);

            LogEvent(Application.ExecutablePath);
            LogEvent(Application.ProductName + " Version:" + Application.ProductVersion);
            LogEvent(Application.CompanyName);

            // set up callbacks for connect and disconnect
            VerifierCB = new SolleLor.Verifiercallback();
            VerifierCB.Connected += new SolleLor.Verifiercallback.ConnectedEventHandler(this.VerifierCB_OnConnected);
            VerifierCB.Disconnected += new SolleLor.Verifiercallback.ConnectedEventHandler(this.VerifierCB_OnDisconnected);
            VerifierCB.ImageReady += new SolleLor.Verifiercallback.ImageReadyEventHandler(this.VerifierCB_OnImageReady);
            VerifierCB.Initialize(this);

            // A failure is shown in the log and in a message box, but construction continues, so
            // the form still opens and Init Scanner can be pressed later.
            SolleLor.VerifierNative.USBStatus status = SolleLor.VerifierNative.USB_RegisterCallbacks(VerifierCB.m_ConnectCallback, VerifierCB.m_DisconnectCallback);
            if (SolleLor.VerifierNative.USBFailed(status))
            {
                LogEvent("Oops!  " + status.ToString() + " in Form1");
                MessageBox.Show("Oops!" + status.ToString());
            }
            else
            {
                LogEvent("USB SDK: USB_RegisterCallbacks complete!");
            }
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // The flag must be set before ConnectVerifier, whose guard would otherwise return.
            // Load runs on the UI thread, so the direct branch is taken; if no scanner answers,
            // initialization fails and the controls stay disabled.
            InitializeComponentComplete = true;
            ConnectVerifier();
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cleared first so that any callback or paint arriving during shutdown returns early.
            InitializeComponentComplete = false;

            // Need to turn off live events before calling Dispose

            SolleLor.VerifierNative.USBStatus status;
            // Remove the hooked live image event
            status = SolleLor.VerifierNative.USB_RegisterLiveImageReadyCallback(null);
            // Turn off live mode
            m_bLiveMode = false;
            // Live mode is switched off before USB_Dispose; a failure here is only logged and
            // shutdown continues.
            if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_SetLiveMode(false)))
            {
                LogEvent("Oops!  " + status.ToString() + " in Form1_FormClosed");
            }
            // The stopwatch brackets only the USB_Dispose call.
            stopWatch.Reset();
            stopWatch.Start();

            if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_Dispose()))
            {
                LogEvent("Oops!  " + status.ToString() + " in Form1_FormClosed");
            }
            stopWatch.Stop();
        }

        public void ConnectVerifier()
        {
            #region always
            // Callbacks can arrive before Load or after close; they are ignored then.
            if (!InitializeComponentComplete) { return; }
            #endregion always

            #region conditional
            bool bError;
            // The method is reached from Load, the Init Scanner button and the connect callback.
            // Off the UI thread, each step runs synchronously through Invoke. In both branches,
            // controls are enabled only when InitializeScanner and then InitializeDlgs both report
            // no error; otherwise they are disabled.
            if (InvokeRequired == true)
            {
                bError = false;
                // One argument array serves both out calls: Invoke writes each method's out value
                // back into args[0], which is read after each call.
                object[] args = new object[] { bError };
                this.Invoke(new InitializeScannerDelegate(InitializeScanner), args);
                bError = (bool)args[0];
                if (bError == false)
                {
                    this.Invoke(new InitializeDlgsDelegate(InitializeDlgs), args);
                    bError = (bool)args[0];
                    if (bError == false)
                    {
                        // bError is reused here as the enable flag: true enables the controls
                        // because both steps succeeded.
                        bError = true;
                        this.Invoke(new EnableControlsDlgsDelegate(EnableControls), new object[] { bError });
                    }
                    else
                    {
                        // InitializeDlgs reported an error, so false disables the controls.
                        bError = false;
                        this.Invoke(new EnableControlsDlgsDelegate(EnableControls), new object[] { bError });
                    }
                }
                else
                {
                    // InitializeScanner failed, so InitializeDlgs is skipped and the controls are
                    // disabled.
                    bError = false;
                    this.Invoke(new EnableControlsDlgsDelegate(EnableControls), new object[] { bError });
                }
            }
            else
            {
                InitializeScanner(out bError);
                if (bError == false)
                {
                    InitializeDlgs(out bError);
                    if (bError == false)
                    {
                        EnableControls(true);
                    }
                    else
                    {
                        EnableControls(false);
                    }
                }
                else
                {
                    EnableControls(false);
                }
            }
            #endregion conditional     
        }

        public void DisconnectVerifier()
        {
            #region always
            if (!InitializeComponentComplete) { return; }
            #endregion always

            //no lock here - we are in by a callback
            // rip out the live image event
            SolleLor.VerifierNative.USBStatus status;
            // Passing null happens before anything else, so no live frame is handled while the
            // device is being torn down.
            status = SolleLor.VerifierNative.USB_RegisterLiveImageReadyCallback(null);

            // clear the image here!
            bmpImage = new Bitmap(64, 64, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);

            #region conditional
            bool bError;
            // The steps are passing null to USB_RegisterLiveImageReadyCallback, swapping in a
            // blank bitmap, uninitializing the scanner, disabling the controls and repainting the
            // panel, so the last frame disappears from view.
            if (InvokeRequired == true)
            {
                bError = false;
                // The out value from UninitializeScanner is not read back in this branch; only its
                // logging and name text have effect.
                this.Invoke(new UninitializeScannerDelegate(UninitializeScanner), new object[] { bError });
                bError = false;
                this.Invoke(new EnableControlsDlgsDelegate(EnableControls), new Object[] { bError });
                // The repaint is queued rather than waited for, so it runs after the two
                // synchronous Invoke calls without holding the callback thread.
                BeginInvoke(new UpdateImageWindowDelegate(this.UpdateImageWindow));
            }
            else
            {
                UninitializeScanner(out bError);
                EnableControls(false);
                UpdateImageWindow();
            }
            #endregion conditional
        }

        // Get the appropriate image 
        private void GetVerifierImage(SolleLor.VerifierNative.ImageType type)
        {
            #region always
            // Called from live callbacks and from the Capture button. After the early return, the
            // frame is fetched and drawn: BeginInvoke when off the UI thread, a direct call
            // otherwise.
            if (!InitializeComponentComplete) { return; }
            #endregion always

            // The bitmap assigned through the out parameter is what UpdateImageWindow and Paint
            // draw until the next retrieval or a disconnect.
            SolleLor.ImageHandler.RetrieveImage(type, out bmpImage);
            // everything else is the same - update the image
            #region conditional
            if (InvokeRequired == true)
            {
                BeginInvoke(new UpdateImageWindowDelegate(this.UpdateImageWindow));
            }
            else
            {
                UpdateImageWindow();
            }
            #endregion conditional
        }

        // Initialize the scanner
        private void InitializeScanner(out bool bError)
        {
            // bError starts false and is only ever set to true. A failed USB_SetDetectFirstFinger
            // therefore marks the call as failed even if USB_Initialize then succeeds, and
            // initialization is attempted either way.
            bError = false;

            try
            {
                // turn auto start on
                SolleLor.VerifierNative.USBStatus status = SolleLor.VerifierNative.USB_SetDetectFirstFinger(true);
                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    bError = true;
                }

                status = SolleLor.VerifierNative.USB_Initialize(0, 0, IntPtr.Zero);
                // When initialization fails because a finger is present, the error is displayed
                // and USB_Initialize is retried exactly once. Any failure on the retry falls
                // through to the error branch below.
                if (SolleLor.VerifierNative.USBStatus.InitFailFingerPresent == status)
                {
                    // report the finger on the platen
                    SolleLor.VerifierNative.USB_DisplayErrorMessage(status);
                    // and try once more to do the intialization automatically.
                    status = SolleLor.VerifierNative.USB_Initialize(0, 0, IntPtr.Zero);
                }
                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    bError = true;
                    LogEvent("Oops!  " + status.ToString() + " in InitializeScanner");
                }
                else
                {
                    // Get Serial Number - Works with Verifier 310
                    IntPtr ptr = Marshal.AllocHGlobal(SolleLor.VerifierNative.VerifierConstants.MaxSerialNum); // 10 digits + eod character
                    // The buffer is MaxSerialNum bytes of unmanaged memory. It is read as an ANSI
                    // string only when the call succeeds; otherwise the log shows an empty serial
                    // number. It is freed after logging.
                    status = SolleLor.VerifierNative.USB_GetScannerSerialNumber(ptr);
                    string serialNum = "";
                    if (SolleLor.VerifierNative.USBSucceeded(status))
                    {
                        serialNum = Marshal.PtrToStringAnsi(ptr);
                    }

                    LogEvent("Scanner connected - Serial Number:" + serialNum);
                    Marshal.FreeHGlobal(ptr);
                }

            }
            catch (Exception ex)
            {
                // An exception marks failure, so ConnectVerifier disables the controls.
                bError = true;
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- InitializeScanner");
            }
        } // end of InitializeScanner

        // Uninitialize the scanner
        private void UninitializeScanner(out bool bError)
        {
            // The disconnect is logged and ScannerName is reset even when USB_Uninitialize reports
            // failure; a failure only adds a log line and sets bError. An exception shows a
            // message box but leaves bError false.
            bError = false;
            try
            {
                SolleLor.VerifierNative.USBStatus status = SolleLor.VerifierNative.USB_Uninitialize();

                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    bError = true;
                    LogEvent("Oops!  " + status.ToString() + " in UninitializeScanner");
                }
                LogEvent("Scanner disconnected");

                ScannerName.Text = "No scanner detected.";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- UninitializeScanner");
            }
        } // end of UninitializeScanner

        public void InitializeDlgs(out bool bError)
        {
            // Reads settings in this order: image size, inversion, horizontal flip, vertical flip,
            // rotation and product code. A failed size or inversion query returns at once with
            // bError set; later failures set bError but the remaining reads still run. Assigning
            // Checked raises the CheckedChanged handlers when the value changes, and those write
            // the same setting back to the scanner.
            bError = false;

            try
            {
                SolleLor.VerifierNative.USBStatus status;
                short width = 0;
                short height = 0;

                status = SolleLor.VerifierNative.USB_GetImageSize(ref width, ref height);
                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    bError = true;
                    LogEvent("Oops!  " + status.ToString() + " with USB_GetImageSize in InitializeDlgs");
                    return;
                }
                else
                {
                    WidthTextBox.Text = width.ToString();
                    HeightTextBox.Text = height.ToString();

                    Size windowSize = ImageWindow.Size;
                    // The panel scale depends on image width: above 800 the size is divided by 4,
                    // above 640 by 2.5, otherwise by 2. For example, 1000x1000 gives 250x250,
                    // 700x500 gives 280x200 and 640x480 gives 320x240; the int cast truncates
                    // fractions.
                    if (width > 800)
                    {
                        windowSize.Width = (int)(width / 4.0);
                        windowSize.Height = (int)(height / 4.0);
                    }
                    else if (width > 640)
                    {
                        windowSize.Width = (int)(width / 2.5);
                        windowSize.Height = (int)(height / 2.5);
                    }
                    else
                    {
                        windowSize.Width = (int)(width / 2.0);
                        windowSize.Height = (int)(height / 2.0);
                    }
                    ImageWindow.Size = windowSize;
                }
                bool bInvert = false;
                status = SolleLor.VerifierNative.USB_GetInverse(ref bInvert);
                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    bError = true;
                    LogEvent("Oops!  " + status.ToString() + " with USB_GetInverse in InitializeDlgs");
                    return;
                }
                else
                {
                    InvertCheckBox.Checked = bInvert;
                }
                bool bFlip = false;
                status = SolleLor.VerifierNative.USB_GetFlipHorizontal(ref bFlip);
                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    bError = true;
                    LogEvent("Oops!  " + status.ToString() + " with USB_GetFlipHorizontal in InitializeDlgs");
                }
                // Set whether or not the query succeeded; bFlip was preset to false before the
                // call.
                FlipHorzCheckBox.Checked = bFlip;

                bFlip = false;
                status = SolleLor.VerifierNative.USB_GetFlipVertical(ref bFlip);
                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    bError = true;
                    LogEvent("Oops!  " + status.ToString() + " with USB_GetFlipVertical in InitializeDlgs");
                }
                FlipVertCheckBox.Checked = bFlip;

                // get current rotation
                Rotate0RadioButton.Checked = false;
                // All four are cleared so that a rotation value matching no case leaves every
                // rotation button unchecked.
                Rotate90RadioButton.Checked = false;
                Rotate180RadioButton.Checked = false;
                Rotate270RadioButton.Checked = false;

                SolleLor.USBRotation CurrentRotation = SolleLor.USBRotation.USB_ROTATION_0;
                status = SolleLor.VerifierNative.USB_GetRotation(ref CurrentRotation);
                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    bError = true;
                    LogEvent("Oops!  " + status.ToString() + " with USB_GetRotation in InitializeDlgs");
                }

                switch (CurrentRotation)
                {
                    case SolleLor.USBRotation.USB_ROTATION_0: Rotate0RadioButton.Checked = true; break;
                    case SolleLor.USBRotation.USB_ROTATION_90: Rotate90RadioButton.Checked = true; break;
                    case SolleLor.USBRotation.USB_ROTATION_180: Rotate180RadioButton.Checked = true; break;
                    case SolleLor.USBRotation.USB_ROTATION_270: Rotate270RadioButton.Checked = true; break;
                    default: break;
                }

                byte productId = 0;
                // A failed product code read sets bError, which keeps the controls disabled, and
                // skips the detection log line.
                if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_GetProductCode(ref productId)))
                {
                    bError = true;
                    ScannerName.Text = "Unknown Scanner";
                }
                else
                {
                    // Get scanner type
                    SolleLor.VerifierNative.USBProductId val = (SolleLor.VerifierNative.USBProductId)productId;

                    // Only three product codes are accepted. Any other code names the scanner
                    // unsupported and sets bError, so ConnectVerifier leaves the controls
                    // disabled.
                    switch (val)
                    {
                        case SolleLor.VerifierNative.USBProductId.Verifier310LC:
                            ScannerName.Text = "Verifier 310LC";
                            break;
                        case SolleLor.VerifierNative.USBProductId.Verifier310:
                            ScannerName.Text = "Verifier 310";
                            break;
                        // Skip Verifier200 value
                        // Skip Verifier200LC (5) value
                        // Skip Verifier300 value
                        // Skip MV5 value
                        // Skip Verifier501 value
                        // Skip Verifier200F value
                        // Skip Verifier250 value
                        // Skip MV5-2X value
                        // Skip Verifier250A value
                        // Skip Verifier300A value
                        // Skip MV5-2xA value
                        // Skip MV5B/CSmall value
                        // Skip Verifier300LC value
                        case SolleLor.VerifierNative.USBProductId.Verifier300LC2:
                            ScannerName.Text = "Verifier 300LC 2.0";
                            break;
                        // Skip MV5X value
                        // Skip VerifierMC value
                        // Skip IScan2 value
                        default:
                            bError = true;
                            ScannerName.Text = "Unsupported Scanner";
                            break;
                    }
                    // The raw product code is appended in parentheses to every name, including the
                    // unsupported one.
                    ScannerName.Text += " (" + productId.ToString() + ")";
                    LogEvent(ScannerName.Text + " detected by InitializeDlgs");
                }
            }
            catch (Exception ex)
            {
                bError = true;
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- InitializeDlgs");
            }
        } // end of InitializeDlgs

        public void EnableControls(bool bEnable)
        {
            // One flag sets Enabled on every settings and action control. ScannerName and the Init
            // Scanner button are left alone, so initialization can always be retried. Called on
            // connect success, on any connect failure and on disconnect.
            try
            {
                // image size 
                WidthTextBox.Enabled = bEnable;
                HeightTextBox.Enabled = bEnable;
                ChangeSizeBtn.Enabled = bEnable;

                // Geometry
                InvertCheckBox.Enabled = bEnable;
                FlipHorzCheckBox.Enabled = bEnable;
                FlipVertCheckBox.Enabled = bEnable;

                // Rotation
                Rotate0RadioButton.Enabled = bEnable;
                Rotate90RadioButton.Enabled = bEnable;
                Rotate180RadioButton.Enabled = bEnable;
                Rotate270RadioButton.Enabled = bEnable;

                GoLiveBtn.Enabled = bEnable;
                CaptureBtn.Enabled = bEnable;
                SaveImageBtn.Enabled = bEnable;
                SaveSettingsBtn.Enabled = bEnable;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- EnableControls");
            }

        } // end of EnableControls

        private void UpdateImageWindow()
        {
            try
            {
                // A Graphics created from the panel handle draws bmpImage stretched to the visible
                // clip bounds, so the frame fills the panel whatever the sizes of bitmap and
                // panel. The using block disposes it after each draw; nothing is kept between
                // calls.
                using (Graphics myGraphics = Graphics.FromHwnd(ImageWindow.Handle))
                {
                    RectangleF myRect = myGraphics.VisibleClipBounds;
                    myGraphics.DrawImage(bmpImage, myRect);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- UpdateImageWindow");
            }
        }

        // Add an entry to the log list, which stops growing after 500 entries
        private void LogEvent(string eventName)
        {
            // Entries are added while fewer than 501 items exist. At exactly 501, a stop notice is
            // added once, making 502, and nothing more is appended after that. The last item is
            // selected on every call so the list scrolls to the newest entry.
            if (listBoxLog.Items.Count == 501)
            {
                listBoxLog.Items.Add("Log stopped at 500 entries!");
            }
            else if (listBoxLog.Items.Count < 501)
            {
                listBoxLog.Items.Add(eventName);
            }
            listBoxLog.SelectedIndex = listBoxLog.Items.Count - 1;
        }

        private void GoLiveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                SolleLor.VerifierNative.USBStatus status;
                // Live mode is switched on before the live image callback is registered. If
                // switching fails, the method returns and m_bLiveMode stays unchanged. Once
                // registration succeeds, live frames arrive through VerifierCB_OnImageReady.
                if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_SetLiveMode(true)))
                {
                    LogEvent("Oops!  " + status.ToString() + " in GoLiveBtn_Click");
                    return;
                }
                m_bLiveMode = true;

                status = SolleLor.VerifierNative.USB_RegisterLiveImageReadyCallback(VerifierCB.m_LiveImageReadyCallback);
                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    LogEvent("Oops!  " + status.ToString() + " in GoLiveBtn_Click");
                }
                else
                {
                    LogEvent("USB SDK: LiveImageReady Events started!");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- GoLiveBtn_Click");
            }
        }

        private void CaptureBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Statuses OK and Fail both produce the plain stop message; any other status is
                // logged with its name appended.
                SolleLor.VerifierNative.USBStatus status = SolleLor.VerifierNative.USB_RegisterLiveImageReadyCallback(null);
                if (status == SolleLor.VerifierNative.USBStatus.Fail || status == SolleLor.VerifierNative.USBStatus.OK)
                {
                    LogEvent("USB SDK: LiveImageReady events stopped!");
                }
                else
                {
                    LogEvent("USB SDK: LiveImageReady events stopped! with" + status.ToString());
                }

                // m_bLiveMode is cleared before live mode is switched off, so Paint redraws again.
                // The still image is fetched even if USB_SetLiveMode(false) fails.
                m_bLiveMode = false;
                if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_SetLiveMode(false)))
                {
                    LogEvent("Oops!  " + status.ToString() + " in CaptureBtn_Click");
                }
                GetVerifierImage(SolleLor.VerifierNative.ImageType.StillImage);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- CaptureBtn_Click");
            }
        }

        private void InitScannerBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs the same connect sequence as Load and the connect callback, taking the
                // direct branch since this runs on the UI thread.
                ConnectVerifier();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- InitScannerBtn_Click");
            }
        }

        //
        // Dynamic Controls
        // 
        private void InvertCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SolleLor.VerifierNative.USBStatus status;
                // Each change is written to the scanner, including changes made by InitializeDlgs;
                // a failed write is logged and the checkbox is not reverted.
                if (InvertCheckBox.Checked == true)
                {
                    status = SolleLor.VerifierNative.USB_SetInverse(true);
                }
                else
                {
                    status = SolleLor.VerifierNative.USB_SetInverse(false);
                }
                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    LogEvent("Oops!  " + status.ToString() + " in InvertCheckBox_CheckedChanged");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- InvertCheckBox_CheckedChanged");
            }
        }

        private void FlipHorzCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SolleLor.VerifierNative.USBStatus status;
                // Same pattern as inversion: every change, by the user or by code, is sent to the
                // scanner, and failures are only logged.
                if (FlipHorzCheckBox.Checked == true)
                {
                    status = SolleLor.VerifierNative.USB_SetFlipHorizontal(true);
                }
                else
                {
                    status = SolleLor.VerifierNative.USB_SetFlipHorizontal(false);
                }
                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    LogEvent("Oops!  " + status.ToString() + " in FlipHorzCheckBox_CheckedChanged");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- FlipHorzCheckBox_CheckedChanged");
            }
        }

        private void FlipVertCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SolleLor.VerifierNative.USBStatus status;
                // Same pattern as the horizontal flip handler.
                if (FlipVertCheckBox.Checked == true)
                {
                    status = SolleLor.VerifierNative.USB_SetFlipVertical(true);
                }
                else
                {
                    status = SolleLor.VerifierNative.USB_SetFlipVertical(false);
                }
                if (SolleLor.VerifierNative.USBFailed(status))
                {
                    LogEvent("Oops!  " + status.ToString() + " in FlipVertCheckBox_CheckedChanged");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- FlipVertCheckBox_CheckedChanged");
            }
        }

        private void Rotate0RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // CheckedChanged fires for both the button being cleared and the one being
                // checked. Only the checked one sends a rotation, so one selection change makes
                // one USB_SetRotation call.
                if (Rotate0RadioButton.Checked == true)
                {
                    SolleLor.VerifierNative.USBStatus status;
                    if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_SetRotation(SolleLor.USBRotation.USB_ROTATION_0)))
                    {
                        LogEvent("Oops!  " + status.ToString() + " in Rotate0RadioButton_CheckedChanged");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- Rotate0RadioButton_CheckedChanged");
            }
        }

        private void Rotate90RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same guard as the 0° handler, so clearing this button sends nothing.
                if (Rotate90RadioButton.Checked == true)
                {
                    SolleLor.VerifierNative.USBStatus status;
                    if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_SetRotation(SolleLor.USBRotation.USB_ROTATION_90)))
                    {
                        LogEvent("Oops!  " + status.ToString() + " in Rotate90RadioButton_CheckedChanged");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- Rotate90RadioButton_CheckedChanged");
            }
        }

        private void Rotate180RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (Rotate180RadioButton.Checked == true)
                {
                    SolleLor.VerifierNative.USBStatus status;
                    if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_SetRotation(SolleLor.USBRotation.USB_ROTATION_180)))
                    {
                        LogEvent("Oops!  " + status.ToString() + " in Rotate180RadioButton_CheckedChanged");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- Rotate180RadioButton_CheckedChanged");
            }
        }

        private void Rotate270RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (Rotate270RadioButton.Checked == true)
                {
                    SolleLor.VerifierNative.USBStatus status;
                    if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_SetRotation(SolleLor.USBRotation.USB_ROTATION_270)))
                    {
                        LogEvent("Oops!  " + status.ToString() + " in Rotate270RadioButton_CheckedChanged");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- Rotate270RadioButton_CheckedChanged");
            }
        }

        private void SaveImageBtn_Click(object sender, EventArgs e)
        {
            try
            {
                SolleLor.VerifierNative.USBStatus status;
                // show the save dialog
                SaveFileDialog SaveAsDlg = new SaveFileDialog();
                SaveAsDlg.Filter = "Bitmap Files (*.bmp)|*.bmp|All Files (*.*)|*.*";
                // Cancelling the dialog does nothing. Saving goes through USB_SaveImage with the
                // chosen path; bmpImage is not used here.
                if (DialogResult.OK == SaveAsDlg.ShowDialog())
                {
                    // get the filename where the user wants to save
                    string savePath = SaveAsDlg.FileName;
                    // save the image
                    if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_SaveImage(savePath)))
                    {
                        LogEvent("Oops!  " + status.ToString() + " in SaveImageBtn_Click");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- SaveImageBtn_Click");
            }
        }

        private void ChangeSizeBtn_Click(object sender, EventArgs e)
        {
            try
            {
                SolleLor.VerifierNative.USBStatus status;
                // Convert.ToInt16 throws on empty or non-numeric text, and the catch reports it in
                // a message box before any scanner call is made.
                Int16 width = Convert.ToInt16(WidthTextBox.Text);
                Int16 height = Convert.ToInt16(HeightTextBox.Text);

                if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_SetImageSize(width, height)))
                {
                    LogEvent("Oops!  " + status.ToString() + " in ChangeSizeBtn_Click");
                }

                // The same scaling rule as in InitializeDlgs is applied even when USB_SetImageSize
                // fails, so the panel follows the typed size.
                Size windowSize = ImageWindow.Size;
                if (width > 800)
                {
                    windowSize.Width = (int)(width / 4.0);
                    windowSize.Height = (int)(height / 4.0);
                }
                else if (width > 640)
                {
                    windowSize.Width = (int)(width / 2.5);
                    windowSize.Height = (int)(height / 2.5);
                }
                else
                {
                    windowSize.Width = (int)(width / 2.0);
                    windowSize.Height = (int)(height / 2.0);
                }
                ImageWindow.Size = windowSize;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- ChangeSizeBtn_Click");
            }
        }

        private void SaveSettingsBtn_Click(object sender, EventArgs e)
        {
            try
            {
                SolleLor.VerifierNative.USBStatus status;
                // A failure to persist the settings is only logged.
                if (SolleLor.VerifierNative.USBFailed(status = SolleLor.VerifierNative.USB_SaveSettings()))
                {
                    LogEvent("Oops!  " + status.ToString() + " in SaveSettingsBtn_Click");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- SaveSettingsBtn_Click");
            }
        }

        // Redraw the image panel when it is repainted outside of live mode
        private void ImageWindow_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Live frames are drawn by GetVerifierImage, so Paint only redraws bmpImage when
                // streaming is off and the form is loaded.
                if (!InitializeComponentComplete) { return; }
                if (!m_bLiveMode)
                {
                    UpdateImageWindow();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EXCEPTION OCCURRED -- ImageWindow_Paint");
            }
        }

        // The Verifier has connected
        void VerifierCB_OnConnected(object sender, SolleLor.Verifiercallback.ConnectedEventArgs e)
        {
            // Forwarded directly; ConnectVerifier handles threading and the
            // InitializeComponentComplete guard.
            ConnectVerifier();
        }
        // The Verifier has disconnected
        void VerifierCB_OnDisconnected(object sender, SolleLor.Verifiercallback.ConnectedEventArgs e)
        {
            // Forwarded directly; DisconnectVerifier handles threading and passing null for the
            // live callback.
            DisconnectVerifier();
        }
        // Live image is ready
        void VerifierCB_OnImageReady(object sender, SolleLor.Verifiercallback.ImageReadyEventArgs e)
        {
            // Every live frame fetches the live image type and draws it.
            GetVerifierImage(SolleLor.VerifierNative.ImageType.LiveImage);
        }
    }


}
