namespace jalsaRen.Core.MSSQLDataInterface {
    // Sql自口檢查結果
    public enum SqlDbConnectionCheckResult {

        /// <summary>
        /// 操作成功
        /// </summary>
        OperationSucceed = 0,

        /// <summary>
        /// 登入失敗(帳號、密碼或登入類型錯誤)
        /// </summary>
        LoginFailed = 18456,

        /// <summary>
        /// 顯示帳號遭停用。
        /// </summary>
        LoginFailedAccountDisabled = 18470,

        /// <summary>
        /// 資料庫無法使用。(可能不存在，或存取權限不足)
        /// </summary>
        LoginFailed2Database = 4060,

        /// <summary>
        /// 無法建立資料庫。(可能是因為資料庫檔案已存在，或存取權限不足)
        /// </summary>
        LoginFailed2DefaultDatabase = 4064,

        /// <summary>
        /// 沒有執行該動作的權限。
        /// </summary>
        CreateDatabaseForbidden = 262,

        /// <summary>
        /// 您試圖建立的db已存在，無法繼續操作！
        /// </summary>
        CreateDatabaseFailedAlreadyExists = 1801,

        /// <summary>
        /// 檔案 %s 所對應的作業系統檔案 %s 已經存在。請使用其他檔案名稱。
        /// </summary>
        CreateDatabaseFailedDbFilesExists = 1802,

        /// <summary>
        /// 未知錯誤
        /// </summary>
        UnknownError = 1,
    }
}
