/*
 * Whenever inspector values change in the editor, assigns ThisMat to the skinned renderer if set,
 * otherwise to the mesh renderer.
 */
using UnityEngine;

public partial class AISharedMat : MonoBehaviour {
    [Header("Shared Material")]
    public Material ThisMat;
    public SkinnedMeshRenderer ThisSkin;
    public MeshRenderer ThisMesh;

    void OnValidate()
    {
        if (ThisSkin)
            ThisSkin.sharedMaterial = ThisMat;
        else
            ThisMesh.sharedMaterial = ThisMat;
    }
}
