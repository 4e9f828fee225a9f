/*
 * Contract exposing an indicator's running animations, keyed by their animatable owner.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core.Shared.Controls
{
    public interface IActivityIndicator
    {
        Dictionary<IAnimatable, Animation> Animations { get; }
    }
}
