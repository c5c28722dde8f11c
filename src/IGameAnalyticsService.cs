/*
 * Contract for starting analytics with a tracking id; production defaults to false when the
 * argument is left out.
 */
using UnityEngine;

public interface IGameAnalyticsService
{
	void Init(string trackingID, bool production = false);
}
