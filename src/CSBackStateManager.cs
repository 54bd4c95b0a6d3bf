/*
 * Keeps a stack of UI names with the most recently added name on top. Adding an existing name
 * moves it to the top instead of duplicating it, and Del removes a name from any depth. Both work
 * the same way: they pop into a temporary stack up to the target, then push the popped items back
 * so the others keep their order.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSBackStateManager : TSingleton<CSBackStateManager>
{
    private Stack<string> m_StackUI = new Stack<string>();

    protected override void Awake ()
    {
        if (FindObjectsOfType<CSBackStateManager> ().Length > 1) {
            Destroy (gameObject);
        } else {
            DontDestroyOnLoad(gameObject);
        }
    }

    public void Clear ()
    {
        m_StackUI.Clear();
    }


    public void Add (string a_Name)
    {
        // Null or empty names are ignored.
        if (string.IsNullOrEmpty(a_Name) == false) {
            if (m_StackUI.Contains(a_Name) == true) {
                Sort (a_Name);
            } else {
                m_StackUI.Push(a_Name);
            }
        }
    }

    public void Del (string a_Name)
    {
        // Because Contains is checked first, the loop always reaches the name before the stack
        // empties.
        if (m_StackUI.Contains(a_Name) == true && string.IsNullOrEmpty(a_Name) == false) {
            // Example: with stack C (top), B, A, Del("B") pops C into templist, pops B and stops,
            // then pushes C back, leaving C, A.
            Stack<string> templist = new Stack<string> (); while (true) {
                string pItem = m_StackUI.Pop();
                if (pItem.Equals(a_Name) == false) {
                    templist.Push (pItem);
                } else {
                    break;
                }
            }

            // The count is taken before the loop because Pop shrinks templist.
            long pLoopCount = templist.Count;
            for (int i = 0; i < pLoopCount; ++i) {
                m_StackUI.Push (templist.Pop ());
            }
        }
    }

    private void Sort (string a_Name)
    {
        Stack<string> templist = new Stack<string> (); while (true) {
            string pItem = m_StackUI.Pop();
            if (pItem.Equals(a_Name) == false) {
                templist.Push (pItem);
            } else {
                break;
            }
        }

        long pLoopCount = templist.Count;
        for (int i = 0; i < pLoopCount; ++i) {
            m_StackUI.Push (templist.Pop ());
        }

        // The target was popped by the loop above and is pushed back here on top.
        m_StackUI.Push (a_Name);
    }

    private bool IsCondition (string a_Name)
    {
        bool pIsCondition = false;
        // Always returns false.
        return pIsCondition;
    }


    public void TestLog ()
    {
        // Logs from top to bottom and empties the stack as it goes.
        long pLoopCount = m_StackUI.Count;
        for (int i = 0; i < pLoopCount; ++i) {
            string pItem = m_StackUI.Pop();
            Debug.LogError ("Stack : " + pItem);
        }
    }

    public void StackCall ()
    {
    }

}
