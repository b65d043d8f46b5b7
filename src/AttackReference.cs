/*
 * Links an AttackAsset to a PlayableDirector; TimelineAsset casts the director's asset with as,
 * giving null when it is not a timeline.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Undying
{
    public class AttackReference : MonoBehaviour
    {
        public AttackAsset attackAsset;
        public PlayableDirector director;

        public TimelineAsset TimelineAsset => director.playableAsset as TimelineAsset;
    }
}
