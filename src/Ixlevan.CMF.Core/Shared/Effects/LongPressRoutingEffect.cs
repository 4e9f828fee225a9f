using Xamarin.Forms;

namespace Ixlevan.CMF.Core.Shared.Effects
{
    /// <summary>
    /// The shared side of the long-press effect: it resolves to the platform LongPressEffect,
    /// exported under the group "Ixlevan.CMF.Core". Events.LongPressCommand adds it to an element.
    /// </summary>
    public class LongPressRoutingEffect : RoutingEffect
    {
        public const string EffectId = "Ixlevan.CMF.Core.LongPressEffect";

        public LongPressRoutingEffect() : base(EffectId)
        {
        }
    }
}
