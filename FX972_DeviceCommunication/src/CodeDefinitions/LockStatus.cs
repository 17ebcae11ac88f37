/*
 * Password lock level, going from unlocked through partial lock to full lock.
 */
namespace FX972_DeviceCommunication.CodeDefinitions
{
    // ロック状態
    public enum LockStatus
    {
        Unlock = 0,           // アンロック
        Partial = 1,          // 部分ロック
        Lock = 2,             // ロック
    }
}
