/*
 * Base component for an item under a child manager; it stores its ID, and the other hooks are
 * empty so subclasses can override them.
 */
using UnityEngine;


public class CSChildItem : MonoBehaviour
{
    protected long m_ID;

    public virtual void Register(CSChildManagement a_Management)
    {

    }
    public virtual void InitSettings()
    {
    }
    public virtual void SetData(long a_ID)
    {

    }
    public virtual void UpdateData(long a_ID)
    {

    }
    public virtual long GetID()
    {
        return m_ID;
    }
    public virtual void SetID(long a_ID)
    {
        m_ID = a_ID;
    }
}
