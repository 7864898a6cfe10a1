/*
 * Shows each incoming narrative with the sender's name in a message box, then reports success with
 * an empty output message.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using TweetProcessorContract;

namespace MessagePopup
{
	public class Message : IProcessingElement
	{
		private IEnumerable<IMessagingService> _messagingServices;

		public string Moniker
		{
			get
			{
				return "Pop";
			}
		}

		public IEnumerable<IMessagingService> MessagingServices
		{
			get { return _messagingServices; }
			set { _messagingServices = value; }
		}

		public bool Hello(string twitterName, string narrative, out string message)
		{
			message = string.Empty;
			// MessageBox.Show is modal, so the call blocks here until the user closes the box.
			MessageBox.Show(string.Format("Message from {0}:\n\r {1}", twitterName, narrative));
			return true;
		}
	}
}
