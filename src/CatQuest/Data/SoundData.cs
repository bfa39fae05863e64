/*
 * A sound asset holding weighted clip variants, the mixer group they route to and a positional
 * flag. Play draws one variant by weight and sets the source's output group. The chosen variant
 * then sets the clip, volume and a random pitch on the source and plays it.
 */
namespace CatQuest.Data {
        using Sirenix.OdinInspector;
        using UnityEngine;
        using UnityEngine.Audio;

        [System.Serializable]
        [CreateAssetMenu(fileName = "Assets/CQ2/Data/Sounds/NewSound", menuName= "CatQuest/Data/Sound")]
        public class SoundData : ScriptableObject {

                [TableList]
                public SoundDataItem[]                                  list;
                [AssetsOnly]
                [ValueDropdown("GetAudioMixerGroups")]
                public AudioMixerGroup                                  audioMixerGroup;
                [Tooltip( "Makes this sound softer with distance from the player" )]
                public bool                                             isPositional;

                //
                // Methods
                //
                public void Play(AudioSource source) {
                        // An empty list sums to 0, and the second loop then never runs, so nothing
                        // plays.
                        float sumOfWeights = 0;

                        for(int i = 0; i < list.Length; i++) {
                                sumOfWeights += list[i].weight;
                        }

                        float randomWeighted = Random.Range(0f, sumOfWeights);

                        for(int i = 0; i < list.Length; i++) {
                                // Walks the list, subtracting each weight until the remaining
                                // value fits. For example, weights 1 and 3 give a range of 0–4; a
                                // draw of 2.5 passes item 0 (2.5 > 1, leaving 1.5) and plays item
                                // 1. A draw exactly equal to a weight picks that item, because the
                                // test is strict.
                                if(randomWeighted > list[i].weight) {
                                        randomWeighted -= list[i].weight;
                                } else {
                                        // The mixer group is assigned only once a variant is
                                        // chosen, just before it plays.
                                        source.outputAudioMixerGroup = audioMixerGroup;
                                        list[i].Play( source );
                                        return;
                                }
                        }
                }

        }

        [System.Serializable]
        public class SoundDataItem {

                public AudioClip                                        clip;
                public int                                              weight                  = 1;
                /// <summary>
                /// Volume is limited to 0–1 in the inspector. Pitch is drawn between minPitch and
                /// maxPitch on every play, so equal values, such as the default 1, give a fixed
                /// pitch.
                /// </summary>
                [Range(0, 1)]
                public float                                            volume                  = 1f;
                public float                                            minPitch                = 1f;
                public float                                            maxPitch                = 1f;

                //
                // Methods
                //
                public void Play( AudioSource source ) {
                        source.clip = clip;
                        source.volume = volume;
                        source.pitch = Random.Range( minPitch, maxPitch );
                        source.Play();
                }
        }
}
