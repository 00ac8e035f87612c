using UnityEngine;

[System.Serializable]
public class MeshSequenceLayer {
    public string m_Name = string.Empty; //Name of layer
    public string m_MeshPath = string.Empty; //Location of the mesh within unity IE. Mechanim/LeftShoulderLayer/LeftShoulder

    public int m_NumFrames; //Number of Mesh objects in the array
    public Mesh[] m_Frames; // Array of Mesh objects
}

[System.Serializable]
public class MeshSequenceAnimation {
    public string m_Name = string.Empty; //Name of animation, User defined
    public float m_FPS = 15f; //FPS value that the animation uses

    public MeshSequenceLayer[] m_MeshSequenceLayers; //Array of layers

    public bool m_LoopAnim = true; //Does the animation replay
    public bool m_RandomStart = false; //Does the animation starts at a random point in the array
    public bool m_RandomReplay = false; //Does the animation replay at a randomized interval
    public float m_RandomReplayMinDelay = 0.0f; //Minimum amount of time to wait till replaying the animation
    public float m_RandomReplayMaxDelay = 1.0f; //Max amount of time to wait till replaying the animation
}

[System.Serializable]
public class MeshSequenceAnimationSet {
    public MeshSequenceAnimation[] m_Animations;
    /// <summary>
    /// The setter writes into the existing array and never resizes it.
    /// </summary>
    public MeshSequenceAnimation this[int i]{
        get {
            // Returns null rather than throwing when the array is unset or i is past the end, so
            // callers must check for null.
            if(this.m_Animations != null && this.m_Animations.Length > i) {
                return this.m_Animations[i];
            }
            return null;
        }
        set {
            this.m_Animations[i] = value;
        }
    }

    public int Length {
        // An unset array counts as zero animations, so loops over Length work before the array is
        // assigned.
        get { if(this.m_Animations != null) { return this.m_Animations.Length; } return 0; }
    }
}
