// Stand-in for spine-unity's SpineAnimation attribute (Spine.Unity): an inspector hint that a string field
// names one of the skeleton's animations; nothing reads it at run time.
using System;

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpineAnimation : Attribute
    {
    }
}
