using UnityEngine;
using VellaDor.Zombie;
using VellaDor.Big;

public class SaveDataTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerData p = new PlayerData();
		p.Detail = new PlayerDetail();
		p.Detail.Diamond = 100L;
		ES2.Save<byte>(p.ObjectToByteArray(), "testdata.sgs?tag=byteTest");
		PlayerData p1 = ES2.LoadArray<byte>("testdata.sgs?tag=byteTest").ByteArrayToObject<PlayerData>();
		Debug.Log("Player Data : " + p1.Detail.Diamond);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
