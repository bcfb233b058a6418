/*
 * A short-lived effect object that destroys itself as soon as any dialog opens; DestroyThis
 * instead plays its clip and destroys it 0.7 seconds later. The handler is removed on destroy, so
 * the static event keeps no reference to the destroyed object.
 */
using System.Collections;
using UnityEngine;

public class TexEffects : MonoBehaviour
{
    public AudioClip clip;

    private void Start()
    {
        SVUIManager.DialogOpenEvent += OnDialogOpen;
    }

    private void OnDestroy()
    {
        SVUIManager.DialogOpenEvent -= OnDialogOpen;
    }

    private void OnDialogOpen(string dialogName)
    {
        Destroy(gameObject);
    }

    private void DestroyThis()
    {
        SoundManager.mInstance.PlaySound(clip, 1f, false);
        StartCoroutine(DestroyGameObject());
    }

    private IEnumerator DestroyGameObject()
    {
        yield return new WaitForSeconds(0.7f);
        UnityEngine.Object.Destroy(gameObject);
    }
}
