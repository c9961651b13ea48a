/*
 * Keeps an ordered list of distinct, non-null items, with add, remove, indexed access and lookup
 * all using List<T> equality.
 */
using System;
using System.Collections.Generic;

public class UserManager<T>
{
    private System.Collections.Generic.List<T> m_users = new List<T>();

    /// <summary>
    /// Rejects null and items already present by Equals, so additions made here never duplicate.
    /// </summary>
    public bool addUser(T user)
    {
        if (user != null && !m_users.Contains(user))
        {
            m_users.Add(user);
            return true;
        }
        return false;
    }

    public bool removeUser(T user)
    {
        if (user != null && m_users.Contains(user))
        {
            m_users.Remove(user);
            return true;
        }
        return false;
    }

    public bool removeUserAt(int index)
    {
        if (index < 0 || index >= m_users.Count)
        {
            return false;
        }

        m_users.RemoveAt(index);
        return true;
    }

    public void clearUsers()
    {
        m_users.Clear();
    }

    public bool hasUser()
    {
        return m_users.Count > 0;
    }

    /// <summary>
    /// Returns the live list, not a copy; edits through it skip the null and duplicate checks.
    /// </summary>
    public List<T> getAllUsers()
    {
        return m_users;
    }

    public int getUserCount()
    {
        return m_users.Count;
    }

    /// <summary>
    /// Out-of-range indices give default(T), which is null for reference types.
    /// </summary>
    public T getUserAt(int index)
    {
        if (index < 0 || index >= m_users.Count)
        {
            return default(T);
        }

        return m_users[index];
    }

    public bool containsUser(T user)
    {
        return m_users.Contains(user);
    }
}
