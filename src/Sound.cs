/*
 * Serializable pairing of a name with an AudioClip.
 */
using UnityEngine;
[System.Serializable]
    public class Sound{

        public  string name;
        public  AudioClip clip;
            }
