/*
 * Records the player's agree or refuse choice (1 or 0) through SaveManager. Reads always come from
 * SaveManager, not from the field. The instance is created lazily without a lock, and the setter
 * can replace it.
 */
using UnityEngine;

public class MiguMag  {

    static MiguMag internals;
    public static MiguMag Internals
    {
        get
        {
            if(internals == null)
            {
                internals = new MiguMag();
            }
            return internals;
        }
        set
        {
            internals = value;
        }
    }
    int m_agreeOrrefuse;   //1:同意 0：拒绝

    public void ArgreeMigu()
    {
        m_agreeOrrefuse = 1;
        SaveManager.Instance.saveMiguagree(m_agreeOrrefuse);
    }

    public void RefuseMigu()
    {
        m_agreeOrrefuse = 0;
        SaveManager.Instance.saveMiguagree(m_agreeOrrefuse);
    }

    public int GetMiguagree()
    {
        return SaveManager.Instance.getMiguagree();
    }

}
