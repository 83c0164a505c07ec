/*
 * Drives Form1 through its named controls and private fields in an NUnit fixture, each test on an
 * STA thread. SetUp gives every test a fresh temporary folder with a device file and points the
 * USB4XX environment variables at it. Tests then steer the scanner by deleting or rewriting that
 * file, or by setting the product or finger variable before Open. Helpers find controls, pump the
 * message loop while polling, and read the form's bmpImage field by reflection to compare packed
 * 8-bit pixels. TearDown closes any live form before deleting the folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CSharpTest;
using NUnit.Framework;

namespace CSharpSample.Tests
{
    /// <summary>
    /// Works the sample's window as a user does, against the scanner's stand-in in stubs/usb4xx.
    /// </summary>
    [TestFixture]
    public class FormTests
    {
        /// <summary>
        /// Per-test temporary folder, named by a fresh GUID without dashes so separate runs don't
        /// share device or settings files.
        /// </summary>
        private string folder;
        private string device;
        private Form1 form;

        [SetUp]
        public void SetUp()
        {
            folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            device = Path.Combine(folder, "device");
            File.WriteAllText(device, "");
            // An existing device file is what the tests treat as a plugged-in scanner;
            // UnplugDisablesAndPlugConnectsAgain deletes it and writes it again.
            Environment.SetEnvironmentVariable("USB4XX_DEVICE", device);
            Environment.SetEnvironmentVariable("USB4XX_SETTINGS", Path.Combine(folder, "settings"));
            // Setting null removes the variable, so a product or finger value from an earlier test
            // doesn't carry over.
            Environment.SetEnvironmentVariable("USB4XX_PRODUCT", null);
            Environment.SetEnvironmentVariable("USB4XX_FINGER", null);
        }

        [TearDown]
        public void TearDown()
        {
            // A test may already have closed the form, which disposes it, so Close runs only on a
            // live one before the folder is removed.
            if (form != null && !form.IsDisposed)
                form.Close();
            Directory.Delete(folder, true);
        }

        private void Open()
        {
            form = new Form1();
            form.Show();
            // DoEvents lets messages queued by Show run, so the log and fields are filled before
            // the first assertion.
            Application.DoEvents();
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches nested controls too; Single throws if the name matches none or several, so
            // a renamed control fails loudly.
            return (T)form.Controls.Find(name, true).Single();
        }

        private void Click(string button)
        {
            Find<Button>(button).PerformClick();
        }

        private string[] Log()
        {
            return Find<ListBox>("listBoxLog").Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        private static bool WaitFor(Func<bool> condition, int milliseconds = 3000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 10 ms while pumping messages, so work posted to the UI thread can run;
            // after the timeout it checks once more and returns that, e.g. false after 3000 ms if
            // the condition never held.
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        private Bitmap Image()
        {
            // The reference is compared by identity in the tests to detect that a new bitmap was
            // assigned.
            return (Bitmap)typeof(Form1).GetField("bmpImage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static byte[] Pixels(Bitmap image)
        {
            BitmapData data = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
            byte[] pixels = new byte[image.Width * image.Height];
            // Rows are copied one at a time because Stride may exceed Width with padding; the
            // result is packed, so (x, y) sits at y * Width + x, e.g. index 641 is (1, 1) in a
            // 640-wide image.
            for (int y = 0; y < image.Height; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * image.Width, image.Width);
            image.UnlockBits(data);
            return pixels;
        }

        private byte[] Capture()
        {
            Click("CaptureBtn");
            return Pixels(Image());
        }

        private bool ControlsEnabled()
        {
            string[] names = { "WidthTextBox", "ChangeSizeBtn", "InvertCheckBox", "FlipHorzCheckBox", "Rotate0RadioButton", "GoLiveBtn", "CaptureBtn", "SaveImageBtn", "SaveSettingsBtn" };
            // Distinct collapses the Enabled states, so one value means all nine agree; a mix of
            // on and off fails the assertion.
            bool[] enabled = names.Select(name => Find<Control>(name).Enabled).Distinct().ToArray();
            Assert.AreEqual(1, enabled.Length, "controls are enabled together");
            return enabled[0];
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void StartConnectsTheScanner()
        {
            Open();
            Assert.AreEqual("Verifier C# Sample", form.Text);
            Assert.Contains("USB SDK: USB_RegisterCallbacks complete!", Log());
            // The serial number must be exactly ten digits.
            Assert.IsTrue(Log().Any(line => Regex.IsMatch(line, @"^Scanner connected - Serial Number:\d{10}$")));
            StringAssert.EndsWith("(49)", Find<TextBox>("ScannerName").Text);
            Assert.AreEqual("640", Find<TextBox>("WidthTextBox").Text);
            Assert.AreEqual("480", Find<TextBox>("HeightTextBox").Text);
            Assert.IsFalse(Find<CheckBox>("InvertCheckBox").Checked);
            Assert.IsTrue(Find<RadioButton>("Rotate0RadioButton").Checked);
            Assert.IsTrue(ControlsEnabled());
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void ConnectIsRefusedForAnUnsupportedScannerOrAFingerOnThePlaten()
        {
            // Product 16 is expected to show as unsupported; the form is then closed and reopened
            // with the finger variable set instead.
            Environment.SetEnvironmentVariable("USB4XX_PRODUCT", "16");
            Open();
            Assert.AreEqual("Unsupported Scanner (16)", Find<TextBox>("ScannerName").Text);
            Assert.IsFalse(ControlsEnabled());
            form.Close();

            Environment.SetEnvironmentVariable("USB4XX_PRODUCT", null);
            Environment.SetEnvironmentVariable("USB4XX_FINGER", "1");
            Open();
            Assert.Contains("Oops!  InitFailFingerPresent in InitializeScanner", Log());
            Assert.IsFalse(ControlsEnabled());
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void UnplugDisablesAndPlugConnectsAgain()
        {
            Open();
            // Deleting the file unplugs the scanner; WaitFor is needed because the disconnect
            // arrives asynchronously.
            File.Delete(device);
            Assert.IsTrue(WaitFor(() => !ControlsEnabled()));
            Assert.AreEqual("No scanner detected.", Find<TextBox>("ScannerName").Text);
            Assert.Contains("Scanner disconnected", Log());

            File.WriteAllText(device, "");
            Assert.IsTrue(WaitFor(ControlsEnabled));
            // One connect line from Open and one from the replug.
            Assert.AreEqual(2, Log().Count(line => line.StartsWith("Scanner connected")));
            StringAssert.EndsWith("(49)", Find<TextBox>("ScannerName").Text);
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void GoLiveShowsMovingImages()
        {
            Open();
            // Kept so the test can tell when the first live frame replaced it.
            Bitmap placeholder = Image();
            Click("GoLiveBtn");
            Assert.Contains("USB SDK: LiveImageReady Events started!", Log());
            Assert.IsTrue(WaitFor(() => Image() != placeholder));
            Bitmap first = Image();
            Assert.AreEqual(new Size(640, 480), first.Size);
            Assert.IsTrue(WaitFor(() => Image() != first));
            // Comparing pixels, not only references, shows the live frames really differ.
            CollectionAssert.AreNotEqual(Pixels(first), Pixels(Image()));
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void CaptureStopsLiveAndHoldsAStill()
        {
            Open();
            Bitmap placeholder = Image();
            Click("GoLiveBtn");
            Assert.IsTrue(WaitFor(() => Image() != placeholder));
            Click("CaptureBtn");
            Assert.AreEqual("USB SDK: LiveImageReady events stopped!", Log().Last());
            Bitmap still = Image();
            Assert.AreEqual(new Size(640, 480), still.Size);
            // Expects false: no new bitmap may replace the still within 500 ms.
            Assert.IsFalse(WaitFor(() => Image() != still, 500));
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void SaveImageWritesABitmap()
        {
            Open();
            string path = Path.Combine(folder, "image.bmp");
            // PerformClick blocks while the modal save dialog runs, so a forms timer, which keeps
            // ticking in the dialog's message loop, finds the dialog by its AcceptButton, types
            // the path into its editable combo box and accepts.
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.AcceptButton != null);
                if (dialog == null)
                    return;
                answer.Stop();
                dialog.Controls.OfType<ComboBox>().Single(box => box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            answer.Start();
            Click("SaveImageBtn");
            answer.Dispose();

            // The saved file is sampled every 7th row and 5th column and compared with this
            // capture through the red channel, which equals the grey byte.
            byte[] still = Capture();
            using (Bitmap saved = new Bitmap(path))
            {
                Assert.AreEqual(new Size(640, 480), saved.Size);
                for (int y = 0; y < 480; y += 7)
                    for (int x = 0; x < 640; x += 5)
                        Assert.AreEqual(still[y * 640 + x], saved.GetPixel(x, y).R);
            }
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void ChangeSizeResizesThePanelAndTheImage()
        {
            Open();
            Find<TextBox>("WidthTextBox").Text = "800";
            Find<TextBox>("HeightTextBox").Text = "600";
            Click("ChangeSizeBtn");
            // An 800 by 600 image is expected to show in a 320 by 240 panel.
            Assert.AreEqual(new Size(320, 240), Find<Panel>("ImageWindow").Size);
            Capture();
            Assert.AreEqual(new Size(800, 600), Image().Size);

            // A 2000 width is expected to be refused with OutOfRange, leaving the image at 800 by
            // 600.
            Find<TextBox>("WidthTextBox").Text = "2000";
            Find<TextBox>("HeightTextBox").Text = "100";
            Click("ChangeSizeBtn");
            Assert.AreEqual("Oops!  OutOfRange in ChangeSizeBtn_Click", Log().Last());
            Capture();
            Assert.AreEqual(new Size(800, 600), Image().Size);
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void InvertAndFlipChangeTheNextImage()
        {
            Open();
            byte[] plain = Capture();
            Find<CheckBox>("InvertCheckBox").Checked = true;
            byte[] inverted = Capture();
            // Inversion maps each byte p to 255 - p, e.g. 10 becomes 245.
            Assert.AreEqual(plain.Select(pixel => (byte)(255 - pixel)), inverted);

            Find<CheckBox>("FlipHorzCheckBox").Checked = true;
            byte[] flipped = Capture();
            // i - i % 640 is the row start and 639 - i % 640 the mirrored column, so i = 642 (row
            // 1, column 2) reads index 640 + 637 = 1277.
            Assert.AreEqual(inverted.Select((pixel, i) => inverted[i - i % 640 + 639 - i % 640]), flipped);
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void RotationTurnsTheNextImage()
        {
            Open();
            byte[] upright = Capture();
            Find<RadioButton>("Rotate180RadioButton").Checked = true;
            byte[] turned = Capture();
            // A 180-degree turn moves (x, y) to (W-1-x, H-1-y), which in a packed array is the
            // bytes reversed.
            Assert.AreEqual(upright.Reverse(), turned);
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void SavedSettingsComeBackAtTheNextStart()
        {
            Open();
            Find<CheckBox>("InvertCheckBox").Checked = true;
            Find<RadioButton>("Rotate90RadioButton").Checked = true;
            Click("SaveSettingsBtn");
            // Checked after saving, so its absence on reopening shows only saved settings come
            // back.
            Find<CheckBox>("FlipVertCheckBox").Checked = true;
            form.Close();

            Open();
            Assert.IsTrue(Find<CheckBox>("InvertCheckBox").Checked);
            Assert.IsTrue(Find<RadioButton>("Rotate90RadioButton").Checked);
            Assert.IsFalse(Find<CheckBox>("FlipVertCheckBox").Checked);
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void CloseStopsTheLiveImages()
        {
            Open();
            // Subscribes to the form's private callback object to count live image events;
            // Interlocked because they may arrive off the UI thread.
            SolleLor.Verifiercallback callbacks = (SolleLor.Verifiercallback)typeof(Form1).GetField("VerifierCB", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            int images = 0;
            callbacks.ImageReady += (sender, e) => Interlocked.Increment(ref images);
            Click("GoLiveBtn");
            Assert.IsTrue(WaitFor(() => images > 1));
            form.Close();
            int seen = images;
            // Any image event after Close would raise the count during this wait.
            Thread.Sleep(500);
            Assert.AreEqual(seen, images);
        }

        [Test, RequiresThread(ApartmentState.STA)]
        public void LogStopsAt500Entries()
        {
            Open();
            Find<TextBox>("WidthTextBox").Text = "2000";
            // Each failing resize adds a log entry, enough to pass the limit; the list is expected
            // to end at 502 items with the stop message once, not once per extra click.
            for (int click = 0; click < 510; click++)
                Click("ChangeSizeBtn");
            string[] log = Log();
            Assert.AreEqual(502, log.Length);
            Assert.AreEqual("Log stopped at 500 entries!", log.Last());
            Assert.AreEqual(1, log.Count(line => line == "Log stopped at 500 entries!"));
        }
    }
}
