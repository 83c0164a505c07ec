namespace SolleLor
{
	/// <summary>
	/// USBRotation constants rotate the scanner's image. The native side reads them by value as
	/// an int, so the order must not change.
	/// </summary>
	public enum USBRotation: int
	{
		USB_ROTATION_0,			///< no rotation
		USB_ROTATION_90,		///< 90 degrees
		USB_ROTATION_180,		///< 180 degrees
		USB_ROTATION_270		///< 270 degrees
	};
} //namespace SolleLor
