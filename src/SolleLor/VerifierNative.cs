using System;
using System.Runtime.InteropServices;

namespace SolleLor
{
	///////////////////////////////////////////////////////////////////////////////////////////////////
	//	VerifierException class
	///////////////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Summary description for VerifierException.
	/// </summary>
	internal class VerifierException: System.Exception
	{
		/// <summary>
		/// VerifierException constructor. Initializes a new instance of the VerifierException class.
		/// </summary>
		/// <param name="message">Additional message string to be included in the description.</param>
		public VerifierException(string message, VerifierNative.USBStatus status)
			: base(message)
		{
			// The status is stored beside the message, so handlers can act on the code without
			// parsing text.
			this.errCode = status;
		}

		/// <summary>
		/// The setter below can change this after construction, so the value read in a handler may
		/// differ from the one the exception was thrown with.
		/// </summary>
		private VerifierNative.USBStatus errCode;

		/// <summary>
		/// Gets and sets error code value which usb error status.
		/// </summary>
		/// <value>Error Code value which indicate usb error status.</value>
		public VerifierNative.USBStatus ErrorCode
		{
			get
			{
				return errCode;
			}
			// A handler can overwrite the status here. Code that reads ErrorCode later sees the
			// new value.
			set
			{
				this.errCode = value;
			}
		}
	};

	/// <summary>
	/// Passing typeof(USBRotation) to the base makes property grids and designers show and parse
	/// rotation values by their enum names.
	/// </summary>
	[Serializable]
	public class USBRotationConverter: System.ComponentModel.EnumConverter
	{
		public USBRotationConverter()
			: base(typeof(USBRotation))
		{
		}
	};

	///////////////////////////////////////////////////////////////////////////////////////////////////
	//	VerifierNative class
	///////////////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Class contain native function declarations and definitions of the USB4XX.dll.
	/// </summary>
	public class VerifierNative
	{
		//
		//	Function prototypes of delegate.
		//
		#region	FUNCTION-DELEGATE

		/// <summary>
		/// The CallBack_Connect is a prototype for the User-defined CallBack Function
		/// which is called when device status changed ( removed, connecnted ) and USB_RegisterCallbacks
		/// requires CallBack_Connect as parameter.
		/// It is defined as follows:
		/// void CALLBACK CallBack_Connect(HWND nullFunction);
		/// </summary>
		/// <param name="nullFunction">[out] This parameter don't use it. This parameter will be removed next release.</param>
		public delegate void CallBack_Connect(IntPtr nullFunction);

		/// <summary>
		/// The AutoCaptureCallback is a prototype for the User-defined CallBack Function which is called 
		/// when AutoCapture is completed and USB_RegisterAutoCaptureCallback requirs Autocapturecallback as parameter.
		/// It is defined as follows:
		/// void CALLBACK USB_AutoCaptureCallback(bool reason);
		/// </summary>
		/// <param name="reason">[in] indicate AutoCapture result.</param>
		public delegate void AutoCaptureCallback(bool reason);

		/// <summary>
		/// The LiveImageReadyCallback is a prototype for the User-defined CallBack Function
		/// which is called when live image is ready. In this callback function, you can get new live image
		/// by using USB_GetLiveImage and can displayed to the user. And USB_RegisterLiveImageReadyCallback
		/// requires LiveImageReadyCallback as parameter.
		/// It is defined as follows:
		/// void CALLBACK CallBack_Connect(HWND nullFunction);
		/// </summary>
		/// <param name="nullFunction">[out] This parameter don't use it. This parameter will be deleted at next release.</param>
		public delegate void LiveImageReadyCallback(IntPtr nullFunction);

		/// <summary>
		/// USBImageType constants are identifiers for the image type must be returned from USB_GetXXX function.
		/// </summary>
		public enum ImageType: int
		{
			/// <summary>
			/// The members take values 0 to 3 in this order, and the native side reads them by
			/// value, so the order must not change.
			/// </summary>
			LiveImage,				///< live scan image with no cropping
			StillImage,				///< still scan image with no cropping
			CroppedLiveImage,		///< live scan image cropped
			CroppedStillImage		///< still scan image cropped
		};

		/// <summary>
		/// USBFingerDetect constants identify if there is a finger detected by the finger sensor on verifier
		/// </summary>
		public enum USBFingerDetect: int
		{
			/// <summary>
			/// Up = 0, Down = 1 and StatusNotAvailable = 2 are read back through
			/// USB_GetFingerDetectStatus by value. StatusNotAvailable means the sensor gave no
			/// answer, not that the finger is up.
			/// </summary>
			Up,						///< Finger is not present on the scanner
			Down,					///< Finger is present on the scanner
			StatusNotAvailable,		///< Finger sensor is not present or feature not enabled
		}

		/// <summary>
		/// Finger Detect callback function definition
		/// </summary>
		public delegate void FingerDetectionCallback ( [MarshalAs(UnmanagedType.Bool)]Boolean detected );

		#endregion	// FUNCTION-DELEGATE

		//	If USB Status is not USB.OK (return value of method), error message displayed.

		//	If USB satatus is USB.OK, no error is displayed. So if an application wants to display error message, it has to get the USB status
		//	using USB_GetLastError method.

		#region	EXTERNAL-METHODS

		// Native function declarations for the Verifier

		//////////////////////////////////////////////////
		#region	CALL_SUPPORTING
		//----------------------------------------
		//	Set the linked Verifier status message
		//----------------------------------------

		//	Registers callback function when device status changed
		[DllImport("Usb4xx.dll", EntryPoint = "USB_RegisterCallbacks")]
		public static extern USBStatus USB_RegisterCallbacks(CallBack_Connect pConnect, CallBack_Connect pDisconnect);

		// Callback for auto capture
		[DllImport("USB4XX.dll", EntryPoint = "USB_RegisterAutoCaptureCallback")]
		public static extern USBStatus USB_RegisterAutoCaptureCallback(AutoCaptureCallback cbAutoCapture);

		// Callback for Live image
		[DllImport("USB4XX.dll", EntryPoint = "USB_RegisterLiveImageReadyCallback")]
		public static extern USBStatus USB_RegisterLiveImageReadyCallback(LiveImageReadyCallback pImageReady);

		/// <summary>
		/// The DLL writes the poll state into pollId as an int that must match a USBPollID value.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_MV5_GetPollID")]
		public static extern USBStatus USB_MV5_GetPollID(ref USBPollID pollId);

		/// <summary>
		/// Width and height are Int16, so the largest values, MaxWidth 1280 and MaxHeight 1024, fit
		/// with room to spare.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_Initialize")]
		public static extern USBStatus USB_Initialize(Int16 nWidth, Int16 nHeight, IntPtr hWnd);

		[DllImport("USB4XX.dll", EntryPoint = "USB_Reset")]
		public static extern USBStatus USB_Reset();

		[DllImport("USB4XX.dll", EntryPoint = "USB_Uninitialize")]
		public static extern USBStatus USB_Uninitialize();

		/// <summary>
		/// The product code is returned as a single byte, so only USBProductId values up to 255 can
		/// come back here.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_GetProductCode")]
		public static extern USBStatus USB_GetProductCode(ref Byte pcProductCode);

		#region	IMG_SETGETTER

		[DllImport("USB4XX.dll", EntryPoint = "USB_GetBrightness")]
		public static extern USBStatus USB_GetBrightness(ref Byte pcBrightness);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetBrightness")]
		public static extern USBStatus USB_SetBrightness(Byte cBrightness);

		[DllImport("USB4XX.dll", EntryPoint = "USB_GetContrast")]
		public static extern USBStatus USB_GetContrast(ref Byte pcContrast);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetContrast")]
		public static extern USBStatus USB_SetContrast(Byte cContrast);

		/// <summary>
		/// Boolean marshals here as a 4-byte Win32 BOOL by default. The native flag must be that
		/// size, and any nonzero value reads back as true.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_GetFlipHorizontal")]
		public static extern USBStatus USB_GetFlipHorizontal(ref Boolean pbFlipHorizontal);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetFlipHorizontal")]
		public static extern USBStatus USB_SetFlipHorizontal(Boolean bFlipHorizontal);

		[DllImport("USB4XX.dll", EntryPoint = "USB_GetFlipVertical")]
		public static extern USBStatus USB_GetFlipVertical(ref Boolean pbFlipVertical);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetFlipVertical")]
		public static extern USBStatus USB_SetFlipVertical(Boolean bFlipVertical);

		[DllImport("USB4XX.dll", EntryPoint = "USB_GetGain")]
		public static extern USBStatus USB_GetGain(ref Byte pcGain);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetGain")]
		public static extern USBStatus USB_SetGain(Byte cGain);

		/// <summary>
		/// The DLL writes the image address into pImage. The managed side gets only the address,
		/// not a copy of the pixels.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_GetStillImage")]
		public static extern USBStatus USB_GetStillImage(ref IntPtr pImage);

		[DllImport("USB4XX.dll", EntryPoint = "USB_GetLiveImage")]
		public static extern USBStatus USB_GetLiveImage(ref IntPtr pImage);

		[DllImport("USB4XX.dll", EntryPoint = "USB_AutoDraw")]
		public static extern USBStatus USB_AutoDraw(IntPtr hWnd);

		/// <summary>
		/// LPStr sends the path as a single-byte ANSI string in the system code page. Path
		/// characters that the code page cannot represent do not reach the DLL unchanged.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_SaveImage")]
		public static extern USBStatus USB_SaveImage([MarshalAs(UnmanagedType.LPStr)] string pszPathName);

		/// <summary>
		/// Both values are written by the DLL through the references. When the status is not OK,
		/// they keep whatever the caller put in.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_GetImageSize")]
		public static extern USBStatus USB_GetImageSize(ref Int16 pnWidth, ref Int16 pnHeight);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetImageSize")]
		public static extern USBStatus USB_SetImageSize(Int16 nWidth, Int16 nHeight);

		///cIntegrationTime must be between 50 - 100 and will be rounded to the nearest 10
		[DllImport("USB4XX.dll", EntryPoint = "USB_GetIntegrationTime")]
		public static extern USBStatus USB_GetIntegrationTime(ref Byte pcIntegrationTime);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetIntegrationTime")]
		public static extern USBStatus USB_SetIntegrationTime(Byte cIntegrationTime);

		/// <summary>
		/// ref Boolean passes the address of a 4-byte BOOL that the DLL writes into. The local must
		/// be initialised before the call, as every ref argument must be.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_GetInverse")]
		public static extern USBStatus USB_GetInverse(ref Boolean pbInverse);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetInverse")]
		public static extern USBStatus USB_SetInverse(Boolean bInverse);

		/// <summary>
		/// This call returns void, so it gives no status to check, unlike the other setters.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_SetImageUniqueFrameMode")]
		public static extern void USB_SetImageUniqueFrameMode(Boolean bUniqueFrame);

		[DllImport("USB4XX.dll", EntryPoint = "USB_GetLiveMode")]
		public static extern USBStatus USB_GetLiveMode(ref Boolean pbLiveMode);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetLiveMode")]
		public static extern USBStatus USB_SetLiveMode(Boolean bLiveMode);

		[DllImport("USB4XX.dll", EntryPoint = "USB_GetRotation")]
		public static extern USBStatus USB_GetRotation(ref USBRotation pRotation);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetRotation")]
		public static extern USBStatus USB_SetRotation(USBRotation rotation);

		/// <summary>
		/// The crop rectangle is passed as four Int16 values. The DLL sets the pointer through the
		/// reference, and the status says whether the rectangle was accepted.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_GetCroppedStillImage")]
		public static extern USBStatus USB_GetCroppedStillImage(ref IntPtr pImage, Int16 nLeft, Int16 nTop, Int16 nWidth, Int16 nHeight);

		[DllImport("USB4XX.dll", EntryPoint = "USB_GetCroppedLiveImage")]
		public static extern USBStatus USB_GetCroppedLiveImage(ref IntPtr pImage, Int16 nLeft, Int16 nTop, Int16 nWidth, Int16 nHeight);

		/// <summary>
		/// Same ANSI marshalling as USB_SaveImage, so a path with characters outside the system
		/// code page may not name the intended file.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_SaveCroppedImage")]
		public static extern USBStatus USB_SaveCroppedImage([MarshalAs(UnmanagedType.LPStr)] string pszPathName);

		[DllImport("USB4XX.dll", EntryPoint = "USB_LoadSettings")]
		public static extern USBStatus USB_LoadSettings();

		[DllImport("USB4XX.dll", EntryPoint = "USB_SaveSettings")]
		public static extern USBStatus USB_SaveSettings();

		//  c# doesnt agree with this definition  instead of crash it reports a frame conflict, so we get the marshalling to convert this to a structure
		[DllImport("USB4XX.dll", EntryPoint = "USB_MV5_GetBarcodeData")]
		public static extern USBStatus USB_MV5_GetBarcodeData(ref USBBarCode pBarcodeInfo);

		[DllImport("USB4XX.dll", EntryPoint = "USB_MV5_GetCapturedImage")]
		public static extern USBStatus USB_MV5_GetCapturedImage(ref USBImage pImage);

		[DllImport("USB4XX.dll", EntryPoint = "USB_MV5_GetImageCapacity")]
		public static extern USBStatus USB_MV5_GetImageCapacity(ref Int32 pnNumImages);

		[DllImport("USB4XX.dll", EntryPoint = "USB_MV5_IsBarcodeData")]
		public static extern USBStatus USB_MV5_IsBarcodeData(ref Boolean pBool);

		/// <summary>
		/// There is no out parameter, so whatever this reports can only come back through the
		/// returned status.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_MV5_IsImageCaptured")]
		public static extern USBStatus USB_MV5_IsImageCaptured();

		[DllImport("USB4XX.dll", EntryPoint = "USB_MV5_SetImageCapacity")]
		public static extern USBStatus USB_MV5_SetImageCapacity(Int32 nNumImages);

		[DllImport("USB4XX.dll", EntryPoint = "USB_MV5_VBGetCapturedImage")]
		public static extern USBStatus USB_MV5_VBGetCapturedImage(IntPtr hWnd);



		//  AutoCleanup functions
		[DllImport("USB4XX.dll", EntryPoint = "USB_SetAutoCleanup")]
		public static extern USBStatus USB_SetAutoCleanup(Byte cEdgeThreshold);

		[DllImport("USB4XX.dll", EntryPoint = "USB_GetAutoCleanup")]
		public static extern USBStatus USB_GetAutoCleanup(ref Byte pcEdgeThreshold);

		//  USB_GetScannerSerialNumber does not add a null terminator
		[DllImport("USB4XX.dll", EntryPoint = "USB_GetScannerSerialNumber")]
		public static extern USBStatus USB_GetScannerSerialNumber(IntPtr buf);
		#endregion	//IMG_SETGETTER

		#region	DEV_SETGETTER
		/// <summary>
		/// The status passed in is sent to the DLL by value as an int.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_DisplayErrorMessage")]
		public static extern USBStatus USB_DisplayErrorMessage(USBStatus usbs);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetAutoShutdown")]
		public static extern USBStatus USB_SetAutoShutdown(Byte cTimeout);

		[DllImport("USB4XX.dll", EntryPoint = "USB_GetAutoShutdown")]
		public static extern USBStatus USB_GetAutoShutdown(ref Byte pcTimeout);

		[DllImport("USB4XX.dll", EntryPoint = "USB_SetAutoShutdownImageCaptured")]
		public static extern USBStatus USB_SetAutoShutdownImageCaptured(Byte cTimeout);

		[DllImport("USB4XX.dll", EntryPoint = "USB_GetAutoShutdownImageCaptured")]
		public static extern USBStatus USB_GetAutoShutdownImageCaptured(ref Byte pcTimeout);

		#endregion	//DEV_SETGETTER

		#region	AUTO_CAPTURE
		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_GetScannerEnabled")]
		public static extern USBStatus USB_IAC_GetScannerEnabled(ref Boolean bAutoCaptureEnabled);
		#endregion	//AUTO_CAPTURE

		[DllImport("USB4XX.dll", EntryPoint = "USB_Dispose")]
		public static extern USBStatus USB_Dispose();

		#endregion	//CALL_SUPPORTING

		//////////////////////////////////////////////////
		#region	AUTO-CAPTURE
		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_SetAutoCapture")]
		public static extern USBStatus USB_IAC_SetAutoCapture(Boolean bAutoCapture);

		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_GetAutoCapture")]
		public static extern USBStatus USB_IAC_GetAutoCapture(ref Boolean bAutoCapture);

		/// <summary>
		/// The threshold is Int16. The ACWhiteLarger255 and ACBlackSmaller0 statuses suggest the
		/// grayscale thresholds below are checked against the 0 to 255 range.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_GetHistogramThresh")]
		public static extern USBStatus USB_IAC_GetHistogramThresh(ref Int16 nHistogramThresh);

		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_SetHistogramThresh")]
		public static extern USBStatus USB_IAC_SetHistogramThresh(Int16 nHistogramThresh);

		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_SetMinRidgeCount")]
		public static extern USBStatus USB_IAC_SetMinRidgeCount(Int16 nHorRidgeCnt, Int16 nVerRidgeCnt);

		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_GetMinRidgeCount")]
		public static extern USBStatus USB_IAC_GetMinRidgeCount(ref Int16 nHorRidgeCnt, ref Int16 nVerRidgeCnt);

		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_SetImageSizeThresholds")]
		public static extern USBStatus USB_IAC_SetImageSizeThresholds(Int16 nMinWidth, Int16 nMinHeight);

		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_GetImageSizeThresholds")]
		public static extern USBStatus USB_IAC_GetImageSizeThresholds(ref Int16 nMinWidth, ref Int16 nMinHeight);

		/// <summary>
		/// A status of ACBlackLargerWhite, ACWhiteLarger255 or ACBlackSmaller0 reports a rejected
		/// pair of thresholds.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_SetGrayscaleThresholds")]
		public static extern USBStatus USB_IAC_SetGrayscaleThresholds(Int16 nWhiteThresh, Int16 nBlackThresh);

		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_GetGrayscaleThresholds")]
		public static extern USBStatus USB_IAC_GetGrayscaleThresholds(ref Int16 nWhiteThresh, ref Int16 nBlackThresh);

		/// <summary>
		/// The timeout is unsigned 32-bit, so a negative value cannot be passed and the largest
		/// value is 4294967295.
		/// </summary>
		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_SetAutoCaptureTimeout")]
		public static extern USBStatus USB_IAC_SetAutoCaptureTimeout(UInt32 nTimeout);

		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_GetAutoCaptureTimeout")]
		public static extern USBStatus USB_IAC_GetAutoCaptureTimeout(ref UInt32 nTimeout);

		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_CancelAutoCapture")]
		public static extern USBStatus USB_IAC_CancelAutoCapture();

		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_HasTimeoutExpired")]
		public static extern USBStatus USB_IAC_HasTimeoutExpired(ref Boolean bAutoCaptureTimeoutExpired);

		[DllImport("USB4XX.dll", EntryPoint = "USB_IAC_SetAutoCaptureDebugFlag")]
		public static extern USBStatus USB_IAC_SetAutoCaptureDebugFlag(Boolean bAutoCaptureDebugFlag);
		#endregion	//AUTO_CAPTURE

		#region FINGER_DETECT

		//	Allows the host application to turn on and off the first finger algorithm.  INTERNAL USE ONLY
		[DllImport("USB4XX.dll", EntryPoint = "USB_SetDetectFirstFinger")]
		public static extern USBStatus USB_SetDetectFirstFinger(Boolean bEnable);

		//	Allows the host application to turn on and off the new slopes compensation values for sharpening and blur.  INTERNAL USE ONLY
		[DllImport("USB4XX.dll", EntryPoint = "USB_SetSlopesCompensation")]
		public static extern USBStatus USB_SetSlopesCompensation(Boolean bEnable);

		//	Allows the host application to register a callback when the finger sensor detects a finger
		[DllImport("USB4XX.dll", EntryPoint = "USB_RegisterFingerDetectCallback")]
		public static extern USBStatus USB_RegisterFingerDetectCallback(FingerDetectionCallback cbFingerDetected);

		// Allows the host application to configure which finger sensors to enable
		[DllImport("USB4XX.dll", EntryPoint = "USB_SetFingerSensorMode")]
		public static extern USBStatus USB_SetFingerSensorMode(Boolean bEnableUp, Boolean bEnableDown);

		// Allows the host application to query the finger sensor status
		[DllImport("USB4XX.dll", EntryPoint = "USB_GetFingerDetectStatus")]
		public static extern USBStatus USB_GetFingerDetectStatus(ref USBFingerDetect pFingerStatus);

		//feature is available for some customer
		[DllImport("USB4XX.dll", EntryPoint = "USB_Enable_V300LC_First_Init_Detect")]
		public static extern USBStatus USB_Enable_V300LC_First_Init_Detect();

		#endregion FINGER_DETECT

		//	Static methods
		public static Boolean USBFailed(USBStatus status)
		{
			// Failure means any status above OK, so a negative value from the native side counts
			// as neither failed nor succeeded. That is because USBSucceeded accepts only OK
			// exactly.
			return status > USBStatus.OK;
		}

		/// <summary>
		/// Only OK is success. Every other value, including informational MV5 codes such as
		/// MV5CapturedImage, makes this return false.
		/// </summary>
		public static Boolean USBSucceeded(USBStatus status)
		{
			return status == USBStatus.OK;
		}

		#endregion	//EXTERNAL-METHODS

		#region EXTERNAL-STRUCT

		/// <summary>
		/// Customized barcode data struct.
		/// </summary>
		/// <remarks>
		/// This structure is used to marshal the packaged barcode data because of data
		/// length of the packaged barcode data is unknown.
		/// </remarks>
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct USBBarCode
		{
			/// <summary>
			/// Sequential layout with Pack = 4 puts the pointer first and the length after it. The
			/// field order and types must match the native structure, or the length is read from
			/// the wrong offset. On 64-bit the pointer is 8 bytes and the length follows at offset
			/// 8.
			/// </summary>
			private IntPtr lpBCData;		///< Barcode buffer which contain packaged barcode data.
			private Int32 nBCDataLength;	///< Length of barcode data.
		};

		/// <summary>
		/// Customized bitmap image data struct.
		/// </summary>
		/// <remarks>
		/// This structure is used to marshal the bitmap image data because of that the
		/// bitmap image data should pass exactly to using marshaling.
		/// </remarks>
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct USBImage
		{
			/// <summary>
			/// The struct holds only a pointer that the native call fills in. The bitmap info it
			/// points to stays in native memory and has to be read through Marshal, not through
			/// this field.
			/// </summary>
			public IntPtr lpBMI;		///< Pointer to Bitmap Info structure which consists of image data.
		};

		#endregion	// EXTERNAL-STRUCT

		#region EXTERNAL-ENUM AND CONSTANTS

		//	Enum decraration

		//	An application may read this enumeration to find out if a Verifier product, either the Verifier 200, 300,
		//	or certain capable variations of the 250 and 300.
		/// <summary>
		/// USBProductId enumeration.
		/// </summary>
		/// <remarks>
		/// An application may read this enumeration to find out if a Verifier product, either
		/// the Verifier 200, 300, or certain capable variations of the 250 and 300.
		///
		/// products which actsupport wireless indicate in the comment.
		/////////////////////////////////////////////////////////////
		/// USBProductId
		/////////////////////////////////////////////////////////////
		/// IScan2 support wireless
		/// Verifier310 support wireless
		/// Verifier310LC
		/// Verifier300LC2 support wireless
		/// </remarks>
		public enum USBProductId: int
		{
			/// <summary>
			/// These placeholders hold 0, 1 and 2 so that Verifier500 lands on 3 and Verifier200 on
			/// 4. Removing them renumbers the members that follow.
			/// </summary>
			Dummy0,			///< Dummy 0
			Dummy1,			///< Dummy 1
			Dummy2,			///< Dummy 2
			Verifier500,	///< Verifier500 - Not availble for USB4000
			Verifier200,	///< Verifier200
			/// <summary>
			/// This is pinned to 6, so 5 has no member. The values after it count up from here: MV5
			/// = 7, Verifier300LC = 16, MV5X = 17. Reordering or inserting members changes the
			/// numbers the DLL compares against.
			/// </summary>
			Verifier300 = 6,	///< Verifier300
			MV5,			///< MV5 - Not available for USB4000
			Verifier501,	///< Verifier501
			Verifier200F,	///< Verifier200F
			Verifier250,	///< Verifier250
			MV52X,			///< MV52X
			Verifier250A,	///< Verifier250A
			Verifier300A,	///< Verifier300A
			MV52XA,			///< MV52XA
			MV5BCS,			///< MV5BCS
			Verifier300LC,	///< Verifier300LC
			MV5X,			///< MV5X
			/// <summary>
			/// This jumps to 48, so 18 to 47 have no member. The members after it follow as
			/// Verifier310 = 49, VerifierMC = 50, IScan2 = 51 and Verifier310LC = 52.
			/// </summary>
			Verifier300LC2 = 48,	///< Verifier300LC2 - support wireless
			Verifier310,	///< Verifier310 - support wireless
			VerifierMC,     ///< VerifierMC not availble for USB4000
			IScan2,         ///< IScan2 - support wireless
			Verifier310LC   ///< Verifier310LC
		};

		//	If USB method's return value is not USB.OK, the error message displayed by the user-customized message box.
		/// <summary>
		/// USBStatus constants are error codes returned from USB functions.
		/// </summary>
		public enum USBStatus: int
		{
			/// <summary>
			/// OK must stay 0. USBFailed and USBSucceeded both compare against it, and the native
			/// functions return it as success.
			/// </summary>
			OK = 0,
			Fail,
			NotReady,
			OutOfRange,
			RotOutOfRange,
			LenOutOfRange,
			InvalidData,
			IOFailed,
			SettingsErr,
			MV5NoCapturedImage,
			MV5CapturedImage,
			MV5ForcedCapture,
			LiveMode,
			InvalidSerialNum,
			OldEEVersion,
			ThreadTailed,
			MV5Only,
			V500Only,
			MV5InvalidImageNum,
			MV52XOnly,
			MV5CaptureBarcode,
			MV5BCOnly,
			AllocateMemoryFailed,
			IncorrectImageWidth,
			NoInverseImage,
			AutoCaptureOnly,
			ACBlackLargerWhite,
			ACWhiteLarger255,
			ACBlackSmaller0,
			V300LCInitFailed,
			InitFailFingerPresent,
			DeviceParseFailed,
			USB2HubRequired,
			MinimumOSNotMet,
			USB2ScannerOnly,
			NotSupported,
			/// <summary>
			/// This is pinned to 37 because the members before it count up from OK = 0 and end at
			/// NotSupported = 35. That leaves 36 with no name. Any member added or removed above
			/// this line moves every later value and no longer matches the codes the DLL returns.
			/// </summary>
			OwnedByAnotherProcess = 37
		};

		/// <summary>
		/// USBPollID enumeration
		/// </summary>
		/// <remarks>
		/// USBPollID enumeration values are device statuses returned from MV5 functions.
		/// </remarks>
		public enum USBPollID: int
		{
			/// <summary>
			/// These values count up from 0 and must match the poll codes written by
			/// USB_MV5_GetPollID.
			/// </summary>
			IsIdle = 0,			///< The device is Idle. For example, Verifier 500 has not captured image, a barcode has not been entered by the user.
			IsBusy,				///< The device is Busy because the device is waiting for a user to enter a barcode.
			HasData,			///< The device has finished data acquisition. For example, Verifier 500 capture image or barcode data.
			BCFail,				///< To notify the user (or their code) that there was a problem. For example, the Verifier's barcode had a failure.
			/// <summary>
			/// This is an alias with the same value as BCFail (3), not a fifth state. A switch over
			/// USBPollID cannot list both names as separate cases.
			/// </summary>
			PollLast = BCFail	///< Last valid poll result. The value PollID gets when USB_MV5_GetPollID fails. (MV5ONLY)
		};

		//	Verifier constant values
		public struct VerifierConstants
		{
			/// <summary>
			/// MaxWidth × MaxHeight is 1280 × 1024 = 1310720 pixels, which bounds the image size
			/// that can be asked for.
			/// </summary>
			public const int MaxWidth = 1280;
			public const int MaxHeight = 1024;
			/// <summary>
			/// The serial number call gets no length and writes no terminator, so its bytes must be
			/// read to a fixed length rather than up to a zero.
			/// </summary>
			public const int MaxSerialNum = 11;
			/// <summary>
			/// This is the upper bound in bytes for barcode data. The length field in USBBarCode is
			/// reported by the DLL, not checked against this value.
			/// </summary>
			public const int BARCODE_MAX_DATA_SIZE = 1920;
		};

		#endregion	//EXTERNAL-ENUM AND CONSTANTS
	};	//class EXTERNAL METHODS
} //namespace SolleLor
