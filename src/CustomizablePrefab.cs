using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Uma classe prefab para o componente prefab de customização
/// </summary>
public abstract class CustomizablePrefab
{
    /// <summary>
    /// Selectable prefab set; currentPrefab is the index that SetPrefab sets within PrefabsCount().
    /// </summary>
    public string tag;
    public BuyableObjectsCollection prefabs;

    protected int m_currentPrefab;
    public int currentPrefab { get { return m_currentPrefab; } }

    public abstract void SetPrefab(int newPrefab);
    public abstract int PrefabsCount();
}
