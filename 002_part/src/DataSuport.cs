/*
 * Adapter that supplies the payment library's UDataSupport with game data. Item counts, levels and
 * names are read from and written to DataManager and UDataManager, while the current level, passed
 * level and item level are fixed at 1. InitScene installs an instance as
 * USDKUtils.UPay.dataSupport.
 */
using System;
using System.Collections.Generic;
using GameUtils;

public class DataSuport : UDataSupport {

	private List<UDataBase> _list;

    public delegate void callback_confirm(int itemId,int count,int chargeId,float moeny,string message, Action<bool> callback); 

    /// <summary>
    /// ShowCurrencyConfirmDialog does anything only when this delegate is set; otherwise the
    /// dialog's callback is never invoked.
    /// </summary>
    public callback_confirm callback;

	public override void AddItemCount (int itemId, int addCount)
	{
		DataManager.addCount (itemId, addCount);
	}

	public override int CurrentGameLevel {
		get {
			return 1;
		}
	}

	public override int GetItemCount (int itemId)
	{
		return DataManager.getCount (itemId);
	}

	public override int GetItemLevel (int itemId)
	{
		return 1;
	}

	public override string GetItemName (int itemId)
	{
		return UDataManager.GetValueById(itemId).name;
	}

	private List<UDataBase> list
	{
		get{ 
			if (_list == null) {
				_list = new List<UDataBase> ();
			}
			return _list;
		}
	}

	private void addData<T>(List<T> data)where T:UDataBase
	{
		for (int i = 0; i < data.Count; i++) {
			_list.Add (data [i]);
		}
	}

	public override string GetPakcageData ()
	{
		return string.Empty;
	}

	public override bool IsGaming {
		get {
			// Counts as in-game whenever a main camera exists.
			return UnityEngine.Camera.main != null;
		}
	}

	public override void OpenLevel (int levelTo)
	{
		// Only ever raises the stored KaiJiaCurLevelId, which defaults to 1; e.g. a stored 5 with
		// levelTo 3 stays 5.
		int openID = UPlayerUtils.GetInt ("KaiJiaCurLevelId", 1);
		if (openID < levelTo) {
			UPlayerUtils.Save ("KaiJiaCurLevelId", levelTo);
		}
	}

	public override int PassedGameLevel {
		get {
			return 1;
		}
	}

    public override void ShowCurrencyConfirmDialog(int itemId, int count, int chargeId, float moeny, string message, Action<bool> callback)
    {
        
        if (this.callback != null)
        {
            this.callback(itemId, count, chargeId, moeny, message, callback);
        }

    }

	public override void UpgradeItemLevel (int itemId, int levelUp)
	{
		// Levels never go down: current 5 with levelUp 3 is kept, and current 3 with levelUp 5
		// becomes 5.
		if (DataManager.getLevel (itemId) > levelUp) {
			return;
		}
		DataManager.setLevel (itemId, levelUp);
	}

	public override bool UseItemCount (int itemId, int useCount)
	{
		return DataManager.useCount (itemId, useCount);
	}
}
