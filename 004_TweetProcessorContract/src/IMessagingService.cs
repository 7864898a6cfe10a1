/*
 * MEF contract for sending e-mail; InheritedExport exports every implementing type under this
 * interface.
 */
using System.ComponentModel.Composition;
using System.Linq;

namespace TweetProcessorContract
{
    [InheritedExport( typeof( IMessagingService ) )]
    public interface IMessagingService
    {
        bool SendEMail( string from, string[] toList, string subject, string body, out string error );
    }
}
