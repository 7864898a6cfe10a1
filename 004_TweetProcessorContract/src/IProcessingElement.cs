/*
 * MEF contract for pluggable commands, each named by Moniker and holding a settable set of
 * messaging services.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;

namespace TweetProcessorContract
{
    [InheritedExport( typeof( IProcessingElement ) )]
    public interface IProcessingElement
    {
        [Description( "Command name" )]
        string Moniker { get; }

        IEnumerable<IMessagingService> MessagingServices { get; set; }
    }
}
