/*
 * Abstracts showing a rewarded ad: the caller passes the object that triggered the request and a
 * callback for success.
 */
using System;

public interface AdsServiceLike
{
    void ShowRewarded(object adsEventSource, Action onSuccess);
}
