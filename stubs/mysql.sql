-- Stand-in for the maker's MySQL servers, on the MariaDB of this machine: only the databases,
-- tables and columns that the program uses, and the accounts its connection strings name (with
-- the passwords as they stand there). Load it as root after each start of MariaDB (the setting
-- below lasts until the server stops):  mariadb < stubs/mysql.sql
-- It makes every table anew and empty: no member, respite or sender number is registered.

-- The program's connector (MySql.Data 6.9) reads SHOW COLLATION when it connects and cannot take
-- the collations without an id that MariaDB lists from 10.10 on, nor the name utf8mb3 that
-- MariaDB gives utf8 from 10.6 on: this leaves the first out and lets utf8 be utf8mb4.
SET GLOBAL old_mode = 'NO_NULL_COLLATION_IDS';

CREATE OR REPLACE USER 'easy_serial'@'localhost' IDENTIFIED BY 'YOUR_PASSWORD';
CREATE OR REPLACE USER '<USER>'@'localhost' IDENTIFIED BY '<PASSWORD>';
CREATE OR REPLACE USER '<DB_USER>'@'localhost' IDENTIFIED BY '<DB_PASSWORD>';
CREATE OR REPLACE USER 'sms_user'@'localhost' IDENTIFIED BY '<password>';

-- Serial keys, registration and data transfer (Serial_Key_Collect, DBMYSQL).
CREATE OR REPLACE DATABASE easy_current_data CHARACTER SET utf8mb4;
USE easy_current_data;

-- One row per installation, under its KEY_UUID (Serial_Key_Collect.DbRegUserList).
CREATE TABLE userlist_all (
    company_name VARCHAR(100), president VARCHAR(100), serial VARCHAR(20), cate1 VARCHAR(100),
    cate2 VARCHAR(100), phone VARCHAR(50), fax VARCHAR(50), email VARCHAR(100), zipcode VARCHAR(20),
    address1 VARCHAR(200), address2 VARCHAR(200), web_id VARCHAR(50), ip VARCHAR(200),
    computer_name VARCHAR(100), serial_key VARCHAR(100), serial_count VARCHAR(100), KEY_UUID VARCHAR(40)
);

-- One row per start (Serial_Key_Collect.DbRegUserDetailList); IPT_TIME is when it came in.
CREATE TABLE userlist_detail_all (
    SERIAL_KEY VARCHAR(100), SERIAL_COUNT VARCHAR(100), KEY_UUID VARCHAR(40), ETC2 VARCHAR(200),
    IPT_TIME DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE collect_error (key_uuid VARCHAR(40), err_msg TEXT);

-- The company record that DBMYSQL.data_admin sends.
CREATE TABLE User_data (
    company_name VARCHAR(100), president VARCHAR(100), serial VARCHAR(20), cate1 VARCHAR(100),
    cate2 VARCHAR(100), phone VARCHAR(50), fax VARCHAR(50), email VARCHAR(100), zipcode VARCHAR(20),
    address1 VARCHAR(200), address2 VARCHAR(200), web_id VARCHAR(50), mac_address TEXT, ip TEXT,
    computer_name VARCHAR(100), serial_key VARCHAR(100), serial_count VARCHAR(100)
);

-- The product rows that DBMYSQL.data_trans sends.
CREATE TABLE User_Products (
    serial_number VARCHAR(20), uid VARCHAR(50), pnum VARCHAR(20), pcode VARCHAR(100), pname VARCHAR(200),
    pstandard VARCHAR(200), pdstandard VARCHAR(200), punit VARCHAR(50), pstock_price VARCHAR(50),
    psale_price VARCHAR(50), pretail_price VARCHAR(50), last_price VARCHAR(50), reg_date DATETIME
);

-- The maker's homepage: members (with the day their period starts, mb_4, and its length in days,
-- mb_3), members under a respite, and the trial download sign-ups (Serial_Key_Collect).
CREATE OR REPLACE DATABASE sollerex CHARACTER SET utf8mb4;
USE sollerex;
CREATE TABLE g5_member (mb_id VARCHAR(50), mb_3 VARCHAR(10), mb_4 DATETIME);
CREATE TABLE tbl_black_respite (mb_id VARCHAR(50), sdate DATETIME, edate DATETIME);
CREATE TABLE g5_write_demo_reg (
    wr_option VARCHAR(50), wr_subject VARCHAR(255), wr_content TEXT, wr_name VARCHAR(100),
    wr_email VARCHAR(100), wr_datetime DATETIME, wr_last DATETIME, wr_1 VARCHAR(255), wr_2 VARCHAR(255),
    wr_3 VARCHAR(255)
);

-- Menu use (Collect_Log in BillCheck.cs).
CREATE OR REPLACE DATABASE easypanme_userdata CHARACTER SET utf8mb4;
USE easypanme_userdata;
CREATE TABLE log_menu (version VARCHAR(100), KEY_UUID VARCHAR(40), menu_name VARCHAR(100));

-- SMS gateway (DB_SMS_KT): a message to send is a row.
CREATE OR REPLACE DATABASE kt_sms_fax CHARACTER SET utf8mb4;
USE kt_sms_fax;
CREATE TABLE SDK_SMS_SEND (
    USER_ID VARCHAR(50), SCHEDULE_TYPE VARCHAR(1), SUBJECT VARCHAR(200), SMS_MSG VARCHAR(200),
    CALLBACK_URL VARCHAR(200), NOW_DATE VARCHAR(12), SEND_DATE VARCHAR(12), CALLBACK VARCHAR(20),
    DEST_INFO TEXT, CDR_ID VARCHAR(20)
);
CREATE TABLE SDK_MMS_SEND (
    USER_ID VARCHAR(50), SCHEDULE_TYPE VARCHAR(1), SUBJECT VARCHAR(200), MMS_MSG TEXT,
    NOW_DATE VARCHAR(12), SEND_DATE VARCHAR(12), CALLBACK VARCHAR(20), DEST_COUNT INT, DEST_INFO TEXT,
    CDR_ID VARCHAR(20), MSG_TYPE INT, CONTENT_COUNT INT, CONTENT_DATA TEXT
);

-- SMS and fax gateway (DB_SMS_DAOU: a message to send is a row of uds_msg), and the sender
-- numbers registered for a web id (DBBILL_mysql.SMScheckCaller).
CREATE OR REPLACE DATABASE daou_fax CHARACTER SET utf8mb4;
USE daou_fax;
CREATE TABLE uds_msg (
    MSG_TYPE VARCHAR(2), CMID VARCHAR(100), REQUEST_TIME DATETIME, SEND_TIME DATETIME,
    DEST_PHONE VARCHAR(20), SEND_PHONE VARCHAR(20), SUBJECT VARCHAR(200), MSG_BODY TEXT
);
CREATE TABLE uds_sender (WEB_ID VARCHAR(50), SEND_PHONE VARCHAR(20));

GRANT ALL ON easy_current_data.* TO 'easy_serial'@'localhost';
GRANT ALL ON sollerex.* TO 'easy_serial'@'localhost';
GRANT ALL ON easy_current_data.* TO '<USER>'@'localhost';
GRANT ALL ON easypanme_userdata.* TO '<DB_USER>'@'localhost';
GRANT ALL ON kt_sms_fax.* TO 'sms_user'@'localhost';
GRANT ALL ON daou_fax.* TO 'sms_user'@'localhost';
