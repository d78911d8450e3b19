/*
 * Base class for a three-state board. ModeUpdate dispatches to the hook for the current mode,
 * subclasses override the empty hooks, and ChangeMode switches which hook the next ModeUpdate
 * runs.
 */
using UnityEngine;

public class Board : MonoBehaviour {

    public enum MODE
    {
        START = 0,
        NORMAL,
        DESTROY
    }

    public MODE mode;

    /// <summary>
    /// Nothing in this class calls ModeUpdate, so whatever drives the board must call it repeatedly
    /// for any hook to run.
    /// </summary>
    public virtual void ModeUpdate()
    {
        switch(mode)
        {
            case MODE.START:
                StartUpdate();
                break;
            case MODE.NORMAL:
                NormalUpdate();
                break;
            case MODE.DESTROY:
                DestroyUpdate();
                break;
        }
    }
    public virtual void StartUpdate()
    {

    }
    public virtual void NormalUpdate()
    {

    }
    public virtual void DestroyUpdate()
    {

    }
    /// <summary>
    /// Only assigns the mode, so no hook runs until the next ModeUpdate call.
    /// </summary>
    public virtual void ChangeMode(MODE next)
    {
        mode = next;
    }
}
