// Stand-in for NGUI's UILabel: the text it holds is what the host's screen dump shows.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}
