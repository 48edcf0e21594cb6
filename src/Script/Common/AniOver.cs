/*
 * Gives Unity a set of private handlers with empty bodies that can be invoked by name on this
 * object, for example by animation events, so such calls find a receiver and do nothing.
 */
using UnityEngine;

public class AniOver : MonoBehaviour
{
    private void AniGrenadeFireEnd()
    {
    }

    private void AniEventCrouchEnd()
    {
    }

    private void AniEventFireBegin()
    {
    }

    private void AniEventFireEnd()
    {
    }

    private void AniEventRPGFireEnd()
    {
    }

    private void AniEventAimBegin()
    {
    }

    private void AniGrenadeFire()
    {
    }

    private void AniEventCrouchBegin()
    {
    }

    private void AniEventReloadBegin()
    {
    }

    private void AniEventReloadEnd()
    {
    }

    private void AniEventRPGAimEnd()
    {
    }

    private void AniGrenadeAimEnd()
    {
    }

    private void AniEventDieEnd()
    {

    }

    private void AniEventSucessEnd()
    {

    }
}
