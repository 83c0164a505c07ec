using System;

namespace SolleLor
{
	/// <summary>
	/// Turns the scanner's native callbacks into events raised with the owner as sender.
	/// </summary>
	public class Verifiercallback
	{
		public class ConnectedEventArgs: EventArgs
		{
		};

		public class ImageReadyEventArgs: EventArgs
		{
		};

		public delegate void ConnectedEventHandler(object sender, ConnectedEventArgs e);
		public delegate void ImageReadyEventHandler(object sender, ImageReadyEventArgs e);

		public event ConnectedEventHandler Connected;
		public event ConnectedEventHandler Disconnected;
		public event ImageReadyEventHandler ImageReady;

		/// <summary>
		/// The delegates handed to the native library. They live as long as this object, so the
		/// library never calls a collected delegate.
		/// </summary>
		public VerifierNative.CallBack_Connect m_ConnectCallback;
		public VerifierNative.CallBack_Connect m_DisconnectCallback;
		public VerifierNative.LiveImageReadyCallback m_LiveImageReadyCallback;

		private object m_Owner;

		public void Initialize(object owner)
		{
			m_Owner = owner;
			m_ConnectCallback = new VerifierNative.CallBack_Connect(OnConnect);
			m_DisconnectCallback = new VerifierNative.CallBack_Connect(OnDisconnect);
			m_LiveImageReadyCallback = new VerifierNative.LiveImageReadyCallback(OnLiveImageReady);
		}

		private void OnConnect(IntPtr nullFunction)
		{
			if (Connected != null)
				Connected(m_Owner, new ConnectedEventArgs());
		}

		private void OnDisconnect(IntPtr nullFunction)
		{
			if (Disconnected != null)
				Disconnected(m_Owner, new ConnectedEventArgs());
		}

		private void OnLiveImageReady(IntPtr nullFunction)
		{
			if (ImageReady != null)
				ImageReady(m_Owner, new ImageReadyEventArgs());
		}
	};
} //namespace SolleLor
