using UnityEngine;
/// <summary>
/// Values follow declaration order, 0 and 1; Unity stores enum fields by this number.
/// </summary>
public enum AppType
{
    GooglePlay_iOsFree,
    Amazon_iOsFull
}



/*
 * This file has the structures of all possible return values for record events and unique user calculations
 */

namespace Analytics
{
    /// <summary>
    /// Event record process status. Records event eith success or informs why the event record was ignored
    /// </summary>
    public enum EventRecordStatus
    {
        /// <summary>
        /// Event recording fail. Indicating a scenario that console decided to drop the event after internal checks (data, database status, serializer -now implemented only for JSON- etc)
        /// </summary>
        Failed,

        /// <summary>
        /// The event was recored succesfully
        /// </summary>
        Recorded,

        /// <summary>
        /// The incoming event with unique name has been ignored because of unique limit has reached. 
        /// The unique limits are Max 500 different Event name AND Max 50 different Event name per Event type  
        /// Each Unique Event can have up to 11 paramaters in it. This criteria will be configurable in coming releases of console
        /// </summary>
        UniqueCountExceeded,

        /// <summary>
        /// If a unique event is already in the database and parameter count of incoming event excedes the predefined parameter count then event record will fail
        ///the main reason for this error to exist is to prevent any possible corruption of database 
        /// </summary>
        ParamsCountExceeded,

        /// <summary>
        /// Reserved for future releases
        /// </summary>
        LogCountExceeded,

        /// <summary>
        /// Event record operation is delayed because of a previous record queue is in progress
        /// </summary>
        LoggingDelayed
    }
}
