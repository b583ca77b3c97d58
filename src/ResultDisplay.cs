/*
 * Base result row holding a show and segment, with an empty update hook.
 */
using UnityEngine;

public class ResultDisplay : MonoBehaviour
{
    public ShowObject show;
    public SegmentObject segment;

    public virtual void UpdateResultData ()
    {
    }
}
