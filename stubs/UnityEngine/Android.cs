// Xiaomi SDK sign-in/billing stand-in written for this project (in place of Unity's Android bridge and the app's Java activity): answers by UnitySendMessage on the next frame.
using System;
using System.IO;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal AndroidJavaObject() { }
		public virtual void Call(string methodName, params object[] args) { }
		public virtual FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }

		public override FieldType GetStatic<FieldType>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (FieldType)(object)new XiaomiActivity();
			return default(FieldType);
		}
	}

	// The app's activity with the Xiaomi SDK's three calls.
	sealed class XiaomiActivity : AndroidJavaObject
	{
		public override void Call(string methodName, params object[] args)
		{
			switch (methodName)
			{
				case "init":
					break;
				case "loginXiaoMi":
					// sign-in: one uuid per data folder, kept across runs
					string file = Path.Combine(Application.persistentDataPath, "xiaomi_uuid");
					string uuid = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
					if (uuid.Length == 0)
					{
						uuid = Guid.NewGuid().ToString("N");
						File.WriteAllText(file, uuid);
					}
					Host.SendMessage("SDK_Xiaomi", "setUUID", uuid);
					break;
				case "purchaseXiaoMi":
					// billing: unpaid unless a test set Host.PurchasePaid
					Host.PurchaseCode = (string)args[0];
					Host.SendMessage("SDK_Xiaomi", "XiaoMi_Purchase_CallBackResult",
						Host.PurchasePaid ? "MI_XIAOMI_PAYMENT_SUCCESS" : "MI_XIAOMI_PAYMENT_ERROR_PAY_FAILURE");
					break;
				default:
					Debug.Log("AndroidJavaObject: no method " + methodName);
					break;
			}
		}
	}
}
