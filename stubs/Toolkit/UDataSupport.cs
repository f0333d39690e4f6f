// Stands in for the toolkit's game-data bridge (GameUtils.UDataSupport): what the pay toolkit asks
// of the game. The game implements it (DataSuport) and hands it over at start through
// USDKUtils.UPay.dataSupport.
using System;

namespace GameUtils
{
    public abstract class UDataSupport
    {
        public abstract int CurrentGameLevel { get; }
        public abstract int PassedGameLevel { get; }
        public abstract bool IsGaming { get; }
        public abstract int GetItemCount(int itemId);
        public abstract void AddItemCount(int itemId, int addCount);
        public abstract bool UseItemCount(int itemId, int useCount);
        public abstract int GetItemLevel(int itemId);
        public abstract void UpgradeItemLevel(int itemId, int levelUp);
        public abstract string GetItemName(int itemId);
        public abstract string GetPakcageData();
        public abstract void OpenLevel(int levelTo);
        public abstract void ShowCurrencyConfirmDialog(int itemId, int count, int chargeId, float moeny, string message, Action<bool> callback);
    }
}
