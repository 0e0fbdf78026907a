/*
 * Base component giving subclasses empty virtual hooks for setup stages, language switching and
 * reactivation, plus a one-shot guard.
 */
using UnityEngine;

public class Regist : MonoBehaviour
{
    public bool RegistLock;

    public virtual void InstantiatePrefabs()
    {

    }

    /// <summary>
    /// Returns false on the first call and sets RegistLock; later calls return true so overrides
    /// can return early.
    /// </summary>
    public virtual bool InitAtOnce()
    {
        if (RegistLock)
        {
            return true;
        }
        RegistLock = true;
        return false;
    }

    public virtual void FirstInit()
    {

    }

    public virtual void SecondInit()
    {

    }

    public virtual void ThirdInit()
    {

    }

    public virtual void RegistReference()
    {

    }

    public virtual void SwitchLanguage()
    {

    }

    public virtual void Reactive()
    {

    }

    public virtual void TutorialToRegular()
    {

    }
}
