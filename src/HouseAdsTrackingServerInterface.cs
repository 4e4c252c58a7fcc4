/*
 * Queues house ad impression and click records in memory and posts them as form data to the log
 * server. Each record stores its creation time as seconds since the Unix epoch, and at send time
 * that becomes its age in seconds. SendData runs every 120 seconds once StartPeriodicalDataSend is
 * called, and also on app pause and quit; a flag per list keeps one post in flight for that list.
 * A successful post drops the records it carried. A failed post is retried at once, up to three
 * attempts, after which the records wait for a later send.
 */
using System.Collections;
using UnityEngine;
using System;

public class HouseAdsTrackingServerInterface : Singleton<HouseAdsTrackingServerInterface> {

	private const bool ServerDebug = false;
	private const bool ServerDebugErrors = true;

	// HOUSE_AD_LOG_URL points the log at another server, such as the stand-in in stubs/AdLogServer.
	private static string houseAdLogURL => Environment.GetEnvironmentVariable("HOUSE_AD_LOG_URL") ?? "http://adlog.example:2095/";

	/// <summary>
	/// Sent as field i with every post.
	/// </summary>
	private const string appID = "41";
	
	private delegate void SendingDataResponce(bool success, int sentCount);
	
	struct AdTrackingDataContainer {
		public double time;
		public string slotUpdated;
		public string slotRef;
	}
	
	/// <summary>
	/// Each flag stays true while that list's post or its retries run; each attempt counter counts
	/// failures of the current send.
	/// </summary>
	private bool sendingImpressionDataStatus = false;
	private int sendingImpressionsAttempt = 0;
	private bool sendingClickDataStatus = false;
	private int sendingClicksAttempt = 0;
	
	static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	
	System.Collections.Generic.List<AdTrackingDataContainer> impressionsData = new System.Collections.Generic.List<AdTrackingDataContainer>();
	System.Collections.Generic.List<AdTrackingDataContainer> clicksData = new System.Collections.Generic.List<AdTrackingDataContainer>();
	
	public void Init() {
		gameObject.name = "House Ads Tracking Server Interface";
	}
	
	public void AddImpressionData(string slotRef, int updateTime) {
		AdTrackingDataContainer newData = new AdTrackingDataContainer();
		newData.time = (DateTime.Now - Epoch).TotalSeconds;
		newData.slotRef = slotRef;
		newData.slotUpdated = updateTime.ToString();
		impressionsData.Add(newData);
	}
	
	public void AddClicksData(string slotRef, int updateTime) {
		AdTrackingDataContainer newData = new AdTrackingDataContainer();
		newData.time = (DateTime.Now - Epoch).TotalSeconds;
		newData.slotRef = slotRef;
		newData.slotUpdated = updateTime.ToString();
		clicksData.Add(newData);
	}
	
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus){
			SendData();
		}
	}
	
	void OnApplicationQuit() {
		SendData();
	}	
	
	public void StartPeriodicalDataSend() {
		StartCoroutine(SendDataPeriodically());
	}
	
	IEnumerator SendDataPeriodically() {
		while(true) {
			yield return new WaitForSeconds(120);
			SendData();
		}
	}
	
	void SendData() {
		if(!sendingImpressionDataStatus && impressionsData.Count > 0){
			sendingImpressionDataStatus=true;
			StartCoroutine(IeSendData(houseAdLogURL + "log/impression", sendingImpressionDataStatus, impressionsData, ImpressionsResponce));
		}
		if(!sendingClickDataStatus && clicksData.Count > 0){
			sendingClickDataStatus=true;
			StartCoroutine(IeSendData(houseAdLogURL + "log/click", sendingClickDataStatus, clicksData, ClicksResponce));
		}	
	}
	
	void ImpressionsResponce(bool success, int sentCount) {
		if(success) {
			// Only the records that were sent go; those added while the post was in flight wait for the next one.
			impressionsData.RemoveRange(0, sentCount);
			sendingImpressionsAttempt=0;
			sendingImpressionDataStatus=false;
		} else {
			// After the third consecutive failure, the flag and the count reset, leaving the
			// records queued for a later SendData.
			++sendingImpressionsAttempt;
			if(sendingImpressionsAttempt>=3){
				sendingImpressionDataStatus=false;
				sendingImpressionsAttempt=0;
			} else {
				StartCoroutine(IeSendData(houseAdLogURL +"log/impression", sendingImpressionDataStatus, impressionsData, ImpressionsResponce));
			}
		}
	}
	
	void ClicksResponce(bool success, int sentCount) {
		if(success) {
			clicksData.RemoveRange(0, sentCount);
			sendingClicksAttempt=0;
			sendingClickDataStatus=false;
		} else {
			++sendingClicksAttempt;
			if(sendingClicksAttempt>=3){
				sendingClickDataStatus=false;
				sendingClicksAttempt=0;
			}else{	
				StartCoroutine(IeSendData(houseAdLogURL +"log/click", sendingClickDataStatus, clicksData, ClicksResponce));
			}
		}
	}
	
	/// <summary>
	/// Builds one form with field i, then parallel r[], t[] and u[] entries per record in list
	/// order. Example: a record logged at 1000 s and sent at 1030 s posts t[] 30. sentCount is read
	/// before the yield, so it matches the records in the form even if more are added during the
	/// wait.
	/// </summary>
	IEnumerator IeSendData(String url,bool sendingStatus, System.Collections.Generic.List<AdTrackingDataContainer> dataList, SendingDataResponce response) {
		TimeSpan elapsedTime=DateTime.Now-Epoch;
		double now=elapsedTime.TotalSeconds;
		
		WWWForm sendData=new WWWForm();
		sendData.AddField("i", appID);
		
		foreach (AdTrackingDataContainer data in dataList) {
			int timeSinceRequest=(int) (now-data.time);
			sendData.AddField("r[]", data.slotRef);
			sendData.AddField("t[]", timeSinceRequest);
			sendData.AddField("u[]", data.slotUpdated);
		}
		
		int sentCount=dataList.Count;
		WWW request=new WWW(url, sendData);
		yield return request;
		
		// Any error text from WWW counts as a failure.
		bool success=string.IsNullOrEmpty(request.error);
		request.Dispose();
		response(success, sentCount);
	}
}
