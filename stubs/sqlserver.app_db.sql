-- Stand-in for the e-tax server's database (SQL Server, catalog app_db) that DBBILL_webcash sends
-- to: only the tables and columns the program uses. stubs/SqlClient.cs makes sqlserver.app_db.db
-- (SQLite) from this file. No account has credits: etax_pay_info is empty, so every web id reads
-- as unpaid until a test's own call adds its row.

-- E-tax credits of a web id (checkCount reads, DropCounter lowers last_send_num).
CREATE TABLE etax_pay_info (
    id TEXT,
    etax_type TEXT,
    etax_end_date TEXT,
    last_send_num INTEGER DEFAULT 0
);

-- Issued invoice: the row send_data inserts; the server sets STAT_CODE, ERR_CD and ERR_MSG.
CREATE TABLE ITIS_ISSU_MSTR (
    ISSU_SEQNO TEXT,
    ISSU_ID TEXT,
    SELR_MGR_ID3 TEXT,
    REGS_DATE TEXT,
    TAX_TYPE TEXT,
    POPS_CODE TEXT,
    SELR_CORP_NO TEXT,
    SELR_CORP_NM TEXT,
    SELR_CEO TEXT,
    SELR_ADDR TEXT,
    SELR_BUSS_CONS TEXT,
    SELR_BUSS_TYPE TEXT,
    BUYR_CORP_NO TEXT,
    BUYR_CORP_NM TEXT,
    BUYR_CEO TEXT,
    BUYR_ADDR TEXT,
    BUYR_BUSS_CONS TEXT,
    BUYR_BUSS_TYPE TEXT,
    TOTL_AMT TEXT,
    CHRG_AMT TEXT,
    TAX_AMT TEXT,
    RECP_CD TEXT,
    ISSU_DATE TEXT,
    MODY_CODE TEXT,
    REQ_STAT_CODE TEXT,
    NOTE1 TEXT,
    BUYR_CHRG_EMAIL1 TEXT,
    BUYR_GB TEXT,
    BILL_TYPE TEXT,
    SND_MAL_YN TEXT,
    SND_SMS_YN TEXT,
    SND_FAX_YN TEXT,
    USER_R TEXT,
    SGIN_DATA TEXT,
    STAT_CODE TEXT,
    ERR_CD TEXT,
    ERR_MSG TEXT
);

-- Line items of an issued invoice.
CREATE TABLE ITIS_ISSU_DETAIL (
    SEQ_NO TEXT,
    ISSU_SEQNO TEXT,
    ITEM_NM TEXT,
    UNIT_PRCE TEXT,
    ITEM_QUNT TEXT,
    ITEM_AMT TEXT,
    ITEM_TAX TEXT,
    BUY_DATE TEXT
);

-- Mail to the buyer: RCV_VIEW_YN is Y once the buyer has opened it.
CREATE TABLE ITIS_BIZ_MAIL (
    ISSU_ID TEXT,
    RCV_VIEW_YN TEXT
);
