using UnityEngine;

/// <summary>
/// One planet look: its material and mesh, and four colour sets picked at random.
/// </summary>
[CreateAssetMenu(fileName = "Planet", menuName = "Planet")]
public class PlanetScriptableObjectClass : ScriptableObject
{
    public Material MaterialPlanet;
    public Mesh MeshPlanet;
    public Color[] BaseColor2;
    public Color[] DetailColor2;
    public Color[] SpecColor2;
}
