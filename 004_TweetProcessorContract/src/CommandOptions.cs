/*
 * Base for parsed command options; Initialised tells whether every parsed fragment matched a
 * parameter.
 */
namespace TweetProcessorContract
{
    public abstract class CommandOptions
    {
        private bool _initialised = false;
        public bool Initialised
        {
            get { return _initialised; }
            set { _initialised = value; }
        }
    }
}
