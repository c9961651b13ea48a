/*
 * Makes a particle system's mesh face the rendering camera. It works on a private copy of the mesh
 * and keeps the original vertices.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour {
    Mesh mesh;
    Vector3[] vertices;
    Vector3[] rvertices;

    void Awake()
    {
        //Clone mesh to stop it applying to everything
        mesh = (Mesh)Instantiate(this.GetComponent<ParticleSystemRenderer>().mesh);
        this.GetComponent<ParticleSystemRenderer>().mesh = mesh;

        vertices = new Vector3[mesh.vertices.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = mesh.vertices[i];
        }
        rvertices = new Vector3[vertices.Length];
    }

    void OnWillRenderObject()
    {
        if (mesh == null || Camera.current == null)
            return;

        // Each render starts again from the stored original vertices, so rotations never build up.
        // Each vertex is turned by the camera's rotation and then by the inverse of the object's
        // rotation, which cancels the object's own turning.
        Quaternion cameraRotation = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);
        Quaternion meshRotationInverse = Quaternion.Inverse(transform.rotation);
        //Apply rotation to meshes vertecies
        for (int i = 0; i < rvertices.Length; i++)
        {
            rvertices[i] = cameraRotation * vertices[i];
            rvertices[i] = meshRotationInverse * rvertices[i];
        }

        mesh.vertices = rvertices;
    }
}
