// Stand-in for the NGUI widgets the windows use: a label's text, a button (a disabled one lets no tap
// through; the start checks it) and a grid. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UIButton : MonoBehaviour { }

public class UIGrid : MonoBehaviour { }
