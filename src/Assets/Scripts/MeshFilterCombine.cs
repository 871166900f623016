/*
 * Merges the meshes of the MeshFilters found on this object and its active children into one new
 * mesh on this object, each placed by its matrix relative to this object, and deactivates the
 * child objects that held them.
 */
using UnityEngine;

// 테마의 자식 메쉬들을 하나로 합친다. (드로우콜 줄이기)
public class MeshFilterCombine : MonoBehaviour
{
    public void Merge()
    {
        MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[filters.Length];
        for (int i = 0; i < filters.Length; i++)
        {
            combine[i].mesh = filters[i].sharedMesh;
            combine[i].transform = transform.worldToLocalMatrix * filters[i].transform.localToWorldMatrix;
            if (filters[i].gameObject != gameObject) filters[i].gameObject.SetActive(false);
        }

        Mesh mesh = new Mesh();
        mesh.CombineMeshes(combine);
        gameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
    }
}
