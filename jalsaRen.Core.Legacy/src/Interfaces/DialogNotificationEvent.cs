using System;
using System.Collections;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// Dialog notification event handler
    /// </summary>
    /// <param name="notification">notification</param>
    /// <param name="forceNotificationShow">If set to <c>true</c> [force notification show].</param>
    /// <param name="onNotificationAcceptCallBack">Action on notification accept</param>
    /// <param name="onNotificationDenyCallBack">Action on notification deny</param>
    /// <param name="parameters">Additional parameters</param>
    public delegate void DialogNotificationEvent(WelcomeScreenPages notification, bool forceNotificationShow, 
        Action onNotificationAcceptCallBack = null, Action onNotificationDenyCallBack = null, 
        Hashtable parameters = null);
}
