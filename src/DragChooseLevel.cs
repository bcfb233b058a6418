/*
 * Turns a horizontal drag into at most one level change per press. A drag step of more than 5
 * units to the left sends NextLevel to parent objects, and one of more than 5 to the right sends
 * PreLevel. Further drag is ignored until OnPress re-arms it.
 */
using UnityEngine;

public class DragChooseLevel : MonoBehaviour
{
    private bool active = true;

    private void OnDrag(Vector2 delta)
    {
        if (active)
        {
            if (delta.x < -5f)
            {
                SoundManager.mInstance.PlaySound(SoundManager.mInstance.chooseLevelAudio, 1f, false);
                base.gameObject.SendMessageUpwards("NextLevel");
                active = false;
            }
            else if (delta.x > 5f)
            {
                SoundManager.mInstance.PlaySound(SoundManager.mInstance.chooseLevelAudio, 1f, false);
                base.gameObject.SendMessageUpwards("PreLevel");
                active = false;
            }
        }
    }

    private void OnPress()
    {
        active = true;
    }
}
