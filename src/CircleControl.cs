using UnityEngine;

/// <summary>
/// The level's circles: shown each time the game panel opens, hidden when the centre breaks.
/// </summary>
public class CircleControl : MonoBehaviour
{
    public static CircleControl Instance;

    public GameObject obj_circle;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        obj_circle.SetActive(true);
    }

    public void ClearCircle()
    {
        obj_circle.SetActive(false);
    }
}
