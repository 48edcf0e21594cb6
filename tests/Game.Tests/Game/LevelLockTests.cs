using Xunit;

// Battle buttons unlock with the guide (LevelLockManager): with the guide on, a button type is locked above the
// "unlock_UI" of the guide row that starts or ends at the highest unlocked adventure level; with the guide off
// nothing is locked.
public class LevelLockTests
{
    [Fact]
    public void ButtonsUnlockUpToTheGuideRowOfTheReachedLevel()
    {
        UnityEngine.EngineLoop.Reset();
        bool guide = FunctionSwitch.m_isGuide;
        ModeData adventure = SaveManager.Instance.ModeGroup[1];
        int[] states = (int[])adventure.LevelStates.Clone();
        System.Array.Clear(adventure.LevelStates, 0, adventure.LevelStates.Length);
        adventure.LevelStates[0] = 2;
        adventure.LevelStates[1] = 1;
        LevelLockManager locks = LevelLockManager.Instance();

        FunctionSwitch.m_isGuide = true;
        Assert.False(locks.GetInterfaceIsLock(3));
        Assert.True(locks.GetInterfaceIsLock(4));
        adventure.LevelStates[1] = 2;
        adventure.LevelStates[2] = 1;
        Assert.False(locks.GetInterfaceIsLock(6));
        Assert.True(locks.GetInterfaceIsLock(7));
        FunctionSwitch.m_isGuide = false;
        Assert.False(locks.GetInterfaceIsLock(7));

        FunctionSwitch.m_isGuide = guide;
        System.Array.Copy(states, adventure.LevelStates, states.Length);
    }
}
