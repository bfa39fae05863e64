/*
 * Audio-context component holding a reference to a Unity AudioSource.
 */
using Entitas;
using UnityEngine;


[Audio]
public class AudioSourceComponent : IComponent {
    public AudioSource value;
}
