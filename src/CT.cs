/*
 * Holds captions; the form's start button reads Start from Current.
 */
using Sunny.UI;

namespace Obsalin.LansaRio
{
    public class CT : BaseConfig<CT>
    {
        public string Start { get; set; } = "Start";
        public string Stop { get; set; } = "Stop";
    }
}
