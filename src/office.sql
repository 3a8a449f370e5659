-- 사무실 데이터베이스(office.mdb) 스키마.
-- office.mdb가 없으면 프로그램이 이 파일을 문장 단위로 실행하여 새 office.mdb(SQLite 파일)를 만든다.
-- 표와 열은 src의 SQL이 쓰는 이름 그대로이다. 파일 끝의 INSERT는 코드가 읽기만 하고 넣지 않는 첫 행이다.

-- 자사 정보(사업자, 주소, 전자세금계산서 ID, 송신 체크, SMS 설정), 한 행
CREATE TABLE Admin (
    company_name TEXT COLLATE NOCASE,
    president TEXT COLLATE NOCASE,
    serial TEXT COLLATE NOCASE,
    cate1 TEXT COLLATE NOCASE,
    cate2 TEXT COLLATE NOCASE,
    phone TEXT COLLATE NOCASE,
    fax TEXT COLLATE NOCASE,
    email TEXT COLLATE NOCASE,
    address1 TEXT COLLATE NOCASE,
    address2 TEXT COLLATE NOCASE,
    regdate DATETIME,
    login INTEGER,
    aid TEXT COLLATE NOCASE,
    apass TEXT COLLATE NOCASE,
    zipcode TEXT COLLATE NOCASE,
    web_id TEXT COLLATE NOCASE,
    accept_check TEXT COLLATE NOCASE DEFAULT '0000000000',
    sms_check_tax TEXT COLLATE NOCASE DEFAULT '0',
    sms_check_fax TEXT COLLATE NOCASE DEFAULT '0',
    sms_contents1 TEXT COLLATE NOCASE,
    sms_contents2 TEXT COLLATE NOCASE,
    sms_contents3 TEXT COLLATE NOCASE,
    sms_contents4 TEXT COLLATE NOCASE,
    sms_contents_fax TEXT COLLATE NOCASE,
    sms_send_tax TEXT COLLATE NOCASE,
    sms_send_fax TEXT COLLATE NOCASE
);

-- 전표 머리(매출, 매입, 수금, 지급, 입출금, 조립): keyindex가 전표 번호
CREATE TABLE Appear (
    keyindex INTEGER PRIMARY KEY AUTOINCREMENT,
    adate DATETIME,
    atype INTEGER
);

-- 견적서와 발주서의 머리
CREATE TABLE Appear_ord (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    a_date DATETIME,
    a_type INTEGER
);

-- 은행 계좌
CREATE TABLE Bank (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    bacode TEXT COLLATE NOCASE,
    baname TEXT COLLATE NOCASE,
    banumber TEXT COLLATE NOCASE,
    baurl TEXT COLLATE NOCASE,
    baact INTEGER,
    person TEXT COLLATE NOCASE,
    baremain DOUBLE DEFAULT 0
);

-- 조립 상품의 구성 부품(BOM)
CREATE TABLE Bom (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    p_num INTEGER,
    sp_num INTEGER,
    sp_unit DOUBLE
);

-- 매출, 매입 전표 본문과 기초 채권, 채무(atype 91, 92)
CREATE TABLE BuySell (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    keyindex INTEGER,
    adate DATETIME,
    o_num INTEGER,
    u_num INTEGER,
    amount_option INTEGER,
    supply_price DOUBLE DEFAULT 0,
    amount_price DOUBLE DEFAULT 0,
    sale_price DOUBLE DEFAULT 0,
    product_price DOUBLE DEFAULT 0,
    etc_price DOUBLE DEFAULT 0,
    card_price DOUBLE DEFAULT 0,
    total_price DOUBLE DEFAULT 0,
    atype INTEGER,
    amount DOUBLE,
    right_price DOUBLE DEFAULT 0,
    nright_price DOUBLE DEFAULT 0,
    addinfo TEXT COLLATE NOCASE,
    one_memo TEXT COLLATE NOCASE,
    tax_out INTEGER DEFAULT 0,
    tran INTEGER DEFAULT 0
);

-- 전표의 상품 줄과 재고 이월, 조정, 조립 줄 (bsdate는 14번째 열: select * 결과를 열 번호 13으로 읽는다)
CREATE TABLE BuySell_products (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    keyindex INTEGER,
    p_num INTEGER,
    o_num INTEGER,
    u_num INTEGER,
    unit DOUBLE,
    unit_price DOUBLE,
    amount_option INTEGER,
    amount DOUBLE,
    supply_price DOUBLE DEFAULT 0,
    tax_price DOUBLE DEFAULT 0,
    sub_type INTEGER,
    list_num INTEGER,
    bsdate DATETIME,
    atype INTEGER,
    remain_unit DOUBLE DEFAULT 0,
    stock_price DOUBLE,
    pmemo TEXT COLLATE NOCASE
);

-- 전표별 거래명세서 번호
CREATE TABLE BuySell_tran (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    keyindex INTEGER,
    b_numbers INTEGER,
    t_date DATETIME
);

-- 입출금(현금, 계좌, 어음, 카드) (cdate는 14번째 열: select * 결과를 열 번호 13으로 읽는다)
CREATE TABLE Call (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    atype INTEGER,
    o_num INTEGER,
    u_num INTEGER,
    keyindex INTEGER,
    call_type INTEGER,
    call_price DOUBLE,
    out_num TEXT COLLATE NOCASE,
    out_number TEXT COLLATE NOCASE,
    in_num TEXT COLLATE NOCASE,
    in_number TEXT COLLATE NOCASE,
    call_option TEXT COLLATE NOCASE,
    card_per DOUBLE,
    cdate DATETIME,
    charge DOUBLE DEFAULT 0,
    iuact INTEGER
);

-- 신용카드
CREATE TABLE Card (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    bacode TEXT COLLATE NOCASE,
    baname TEXT COLLATE NOCASE,
    baamount DOUBLE
);

-- 새 사업장을 만들 때 비우고 복사하는 표(코드가 열을 읽지 않음)
CREATE TABLE Cart (
    num INTEGER PRIMARY KEY AUTOINCREMENT
);

-- 현금 잔액, 한 행
CREATE TABLE Cash (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    caremain DOUBLE DEFAULT 0
);

-- 상품 분류
CREATE TABLE Category (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    ccode TEXT COLLATE NOCASE,
    cname TEXT COLLATE NOCASE
);

-- 스키마 판 번호, 한 행
CREATE TABLE Check_db (
    ver INTEGER
);

-- 입출금 항목별 내역(채권, 채무, 비용, 수익)
CREATE TABLE Inout (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    keyindex INTEGER,
    atype INTEGER,
    adate DATETIME,
    itype INTEGER,
    iuact INTEGER,
    i_num INTEGER,
    igname TEXT COLLATE NOCASE,
    ref_num INTEGER,
    call_num INTEGER,
    total_price DOUBLE,
    relation INTEGER,
    addinfo TEXT COLLATE NOCASE
);

-- 입출금 항목(1에서 5는 어음과 카드의 고정 항목)
CREATE TABLE Item (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    icode TEXT COLLATE NOCASE,
    igname TEXT COLLATE NOCASE,
    iuname TEXT COLLATE NOCASE,
    itype INTEGER,
    iuact INTEGER,
    irelative INTEGER
);

-- 거래처별 상품 최근 단가
CREATE TABLE Last_price (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    p_num INTEGER,
    o_num INTEGER,
    p_type TEXT COLLATE NOCASE,
    unit DOUBLE,
    l_price DOUBLE,
    keyindex INTEGER,
    list_num INTEGER,
    adate DATETIME
);

-- 새 사업장을 만들 때 비우고 복사하는 표(코드가 열을 읽지 않음)
CREATE TABLE Margin (
    num INTEGER PRIMARY KEY AUTOINCREMENT
);

-- 마진 그룹별 분류 마진율
CREATE TABLE Margin_cate (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    mg_num INTEGER,
    cate_num INTEGER,
    margin DOUBLE
);

-- 마진 그룹
CREATE TABLE Margin_group (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    mg_code TEXT COLLATE NOCASE,
    mg_name TEXT COLLATE NOCASE
);

-- 마진 그룹별 테마 마진율
CREATE TABLE Margin_tcate (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    mg_num INTEGER,
    tcate_num INTEGER,
    margin DOUBLE
);

-- 세금계산서(매출, 매입)와 전자 발행 상태
CREATE TABLE New_tax (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    atype INTEGER,
    pdate DATETIME,
    tax_number TEXT COLLATE NOCASE,
    write_type TEXT COLLATE NOCASE,
    pay_type TEXT COLLATE NOCASE,
    search_date1 DATETIME,
    search_date2 DATETIME,
    search_option1 TEXT COLLATE NOCASE,
    search_option2 TEXT COLLATE NOCASE,
    o_num INTEGER,
    oserial TEXT COLLATE NOCASE,
    onames TEXT COLLATE NOCASE,
    oname TEXT COLLATE NOCASE,
    zipcode TEXT COLLATE NOCASE,
    oaddress1 TEXT COLLATE NOCASE,
    oaddress2 TEXT COLLATE NOCASE,
    ooption1 TEXT COLLATE NOCASE,
    ooption2 TEXT COLLATE NOCASE,
    detail_type TEXT COLLATE NOCASE,
    memos TEXT COLLATE NOCASE,
    tax_option INTEGER,
    tax TEXT COLLATE NOCASE,
    supply_price DOUBLE,
    tax_price DOUBLE,
    total_price DOUBLE,
    month_0 TEXT COLLATE NOCASE,
    day_0 TEXT COLLATE NOCASE,
    product_0 TEXT COLLATE NOCASE,
    unit_0 TEXT COLLATE NOCASE,
    price_0 TEXT COLLATE NOCASE,
    supply_0 TEXT COLLATE NOCASE,
    tax_0 TEXT COLLATE NOCASE,
    month_1 TEXT COLLATE NOCASE,
    day_1 TEXT COLLATE NOCASE,
    product_1 TEXT COLLATE NOCASE,
    unit_1 TEXT COLLATE NOCASE,
    price_1 TEXT COLLATE NOCASE,
    supply_1 TEXT COLLATE NOCASE,
    tax_1 TEXT COLLATE NOCASE,
    month_2 TEXT COLLATE NOCASE,
    day_2 TEXT COLLATE NOCASE,
    product_2 TEXT COLLATE NOCASE,
    unit_2 TEXT COLLATE NOCASE,
    price_2 TEXT COLLATE NOCASE,
    supply_2 TEXT COLLATE NOCASE,
    tax_2 TEXT COLLATE NOCASE,
    month_3 TEXT COLLATE NOCASE,
    day_3 TEXT COLLATE NOCASE,
    product_3 TEXT COLLATE NOCASE,
    unit_3 TEXT COLLATE NOCASE,
    price_3 TEXT COLLATE NOCASE,
    supply_3 TEXT COLLATE NOCASE,
    tax_3 TEXT COLLATE NOCASE,
    monames TEXT COLLATE NOCASE,
    moname TEXT COLLATE NOCASE,
    moserial TEXT COLLATE NOCASE,
    mooption1 TEXT COLLATE NOCASE,
    mooption2 TEXT COLLATE NOCASE,
    mzipcode TEXT COLLATE NOCASE,
    moaddress1 TEXT COLLATE NOCASE,
    moaddress2 TEXT COLLATE NOCASE,
    sbill_seq INTEGER DEFAULT 0,
    BILL_TYPE TEXT COLLATE NOCASE,
    MOD_CODE TEXT COLLATE NOCASE,
    issu_id TEXT COLLATE NOCASE,
    issu_seqno TEXT COLLATE NOCASE,
    company_state INTEGER DEFAULT 0,
    bfo_issu_seqno TEXT COLLATE NOCASE,
    bfo_issu_id TEXT COLLATE NOCASE,
    stat_code TEXT COLLATE NOCASE,
    tax_option_sub INTEGER DEFAULT 0,
    MODY_CODE TEXT COLLATE NOCASE
);

-- 거래처
CREATE TABLE Office (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    ocode TEXT COLLATE NOCASE,
    otype INTEGER,
    ophone TEXT COLLATE NOCASE,
    ocellphone TEXT COLLATE NOCASE,
    ofax TEXT COLLATE NOCASE,
    oemail TEXT COLLATE NOCASE,
    ohomepage TEXT COLLATE NOCASE,
    zipcode TEXT COLLATE NOCASE,
    oaddress1 TEXT COLLATE NOCASE,
    oaddress2 TEXT COLLATE NOCASE,
    oname TEXT COLLATE NOCASE,
    onames TEXT COLLATE NOCASE,
    onamed TEXT COLLATE NOCASE,
    oserial TEXT COLLATE NOCASE,
    u_num INTEGER,
    olimit_price DOUBLE,
    ooption1 TEXT COLLATE NOCASE,
    ooption2 TEXT COLLATE NOCASE,
    plevel INTEGER,
    tcate_use INTEGER,
    opass TEXT COLLATE NOCASE,
    odate DATETIME,
    obank TEXT COLLATE NOCASE,
    obanknumber TEXT COLLATE NOCASE,
    obankowner TEXT COLLATE NOCASE,
    obacode TEXT COLLATE NOCASE,
    memos TEXT COLLATE NOCASE
);

-- 새 사업장을 만들 때 비우고 복사하는 표(코드가 열을 읽지 않음)
CREATE TABLE Office_deliver (
    num INTEGER PRIMARY KEY AUTOINCREMENT
);

-- 견적서, 발주서 본문(a_num은 Appear_ord.num)
CREATE TABLE Ord (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    a_num INTEGER,
    total_price DOUBLE,
    amount_option INTEGER,
    amount DOUBLE,
    office TEXT COLLATE NOCASE,
    title TEXT COLLATE NOCASE,
    enddate DATETIME,
    validate DATETIME,
    etcorder TEXT COLLATE NOCASE
);

-- 견적서, 발주서의 상품 줄
CREATE TABLE Ord_products (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    t_num INTEGER,
    p_name TEXT COLLATE NOCASE,
    p_standard TEXT COLLATE NOCASE,
    p_unit DOUBLE,
    p_stock DOUBLE,
    p_price DOUBLE,
    p_tax DOUBLE,
    p_punit TEXT COLLATE NOCASE
);

-- 주문(수주, 발주) 전표 본문
CREATE TABLE Orders (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    keyindex INTEGER,
    adate DATETIME,
    o_num INTEGER,
    u_num INTEGER,
    amount_option INTEGER,
    supply_price DOUBLE,
    amount_price DOUBLE,
    sale_price DOUBLE,
    product_price DOUBLE,
    etc_price DOUBLE,
    etcorder TEXT COLLATE NOCASE,
    total_price DOUBLE,
    atype INTEGER,
    validate DATETIME,
    enddate DATETIME,
    otitle TEXT COLLATE NOCASE,
    amount DOUBLE,
    order_memo TEXT COLLATE NOCASE,
    state INTEGER,
    manager TEXT COLLATE NOCASE
);

-- 주문 전표의 상품 줄
CREATE TABLE Orders_products (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    keyindex INTEGER,
    p_num INTEGER,
    o_num INTEGER,
    u_num INTEGER,
    unit DOUBLE,
    unit_price DOUBLE,
    amount_option INTEGER,
    sub_type INTEGER,
    bsdate DATETIME,
    atype INTEGER,
    remain_unit DOUBLE,
    stock_price DOUBLE
);

-- 부서
CREATE TABLE Part (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    part_code TEXT COLLATE NOCASE,
    part_name TEXT COLLATE NOCASE,
    part_content TEXT COLLATE NOCASE
);

-- 일정(오늘의 일정 알림)
CREATE TABLE plan (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    title TEXT COLLATE NOCASE,
    contents TEXT COLLATE NOCASE,
    dates DATETIME,
    import TEXT COLLATE NOCASE,
    ing TEXT COLLATE NOCASE
);

-- 공지 팝업 관리
CREATE TABLE Popup (
    popIndex INTEGER PRIMARY KEY AUTOINCREMENT,
    startDate DATETIME,
    endDate DATETIME,
    notShowDate DATETIME,
    width INTEGER,
    height INTEGER,
    imgFile TEXT COLLATE NOCASE,
    linkUrl TEXT COLLATE NOCASE
);

-- 상품 (열 순서 유지: select * 결과를 열 번호 1, 4, 5, 6, 7로 읽는 곳이 있다)
CREATE TABLE Products (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    pcode TEXT COLLATE NOCASE,
    c_num INTEGER,
    t_num INTEGER,
    pname TEXT COLLATE NOCASE,
    pstandard TEXT COLLATE NOCASE DEFAULT '',
    pdstandard TEXT COLLATE NOCASE DEFAULT '',
    punit TEXT COLLATE NOCASE,
    pstock_price DOUBLE,
    psale_price DOUBLE,
    pretail_price DOUBLE,
    pright_unit DOUBLE,
    pinfo TEXT COLLATE NOCASE,
    pstatus INTEGER,
    pdate DATETIME,
    prate DOUBLE,
    prate_option INTEGER,
    padd_unit TEXT COLLATE NOCASE,
    pact INTEGER,
    ptype INTEGER,
    pbacode TEXT COLLATE NOCASE,
    last_price DOUBLE DEFAULT 0,
    box INTEGER
);

-- 재고 조정 기록
CREATE TABLE Products_change (
    pc_num INTEGER PRIMARY KEY AUTOINCREMENT,
    pc_date DATETIME,
    pc_memo TEXT COLLATE NOCASE,
    p_num INTEGER,
    pc_count INTEGER,
    total_price DOUBLE
);

-- 상품 단위 이름 목록
CREATE TABLE Products_punit (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    punit_name TEXT COLLATE NOCASE
);

-- 수금, 지급 전표 본문과 입출금 전표의 거래처 금액
CREATE TABLE Supply (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    keyindex INTEGER,
    atype INTEGER,
    adate DATETIME,
    o_num INTEGER,
    u_num INTEGER,
    total_price DOUBLE,
    sale_price DOUBLE DEFAULT 0,
    addinfo TEXT COLLATE NOCASE
);

-- 세금계산서 양식 출력분(간이)
CREATE TABLE Tax (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    t_num INTEGER,
    d_type INTEGER,
    b_num INTEGER,
    o_num INTEGER,
    total_price DOUBLE,
    amount_option INTEGER,
    amount DOUBLE,
    t_date DATETIME
);

-- Tax의 거래처 정보
CREATE TABLE Tax_office (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    t_num INTEGER,
    serial TEXT COLLATE NOCASE,
    c_name TEXT COLLATE NOCASE,
    p_name TEXT COLLATE NOCASE,
    address1 TEXT COLLATE NOCASE,
    address2 TEXT COLLATE NOCASE,
    cate1 TEXT COLLATE NOCASE,
    cate2 TEXT COLLATE NOCASE,
    zipcode TEXT COLLATE NOCASE
);

-- Tax의 상품 줄
CREATE TABLE Tax_products (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    t_num INTEGER,
    p_name TEXT COLLATE NOCASE,
    p_standard TEXT COLLATE NOCASE,
    p_unit DOUBLE,
    p_stock DOUBLE,
    p_price DOUBLE,
    p_tax DOUBLE,
    p_punit TEXT COLLATE NOCASE,
    p_code TEXT COLLATE NOCASE
);

-- 상품 테마(두 번째 분류)
CREATE TABLE Tcategory (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    tcode TEXT COLLATE NOCASE,
    tname TEXT COLLATE NOCASE
);

-- 거래명세서
CREATE TABLE Tran (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    t_num INTEGER,
    d_type INTEGER,
    b_num INTEGER,
    o_num INTEGER,
    total_price DOUBLE,
    amount_option INTEGER,
    amount DOUBLE,
    t_date DATETIME,
    one_memo TEXT COLLATE NOCASE,
    addinfo TEXT COLLATE NOCASE,
    numbers INTEGER,
    number_date DATETIME
);

-- 거래명세서의 거래처 정보
CREATE TABLE Tran_office (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    t_num INTEGER,
    serial TEXT COLLATE NOCASE,
    c_name TEXT COLLATE NOCASE,
    p_name TEXT COLLATE NOCASE,
    address1 TEXT COLLATE NOCASE,
    address2 TEXT COLLATE NOCASE,
    cate1 TEXT COLLATE NOCASE,
    cate2 TEXT COLLATE NOCASE,
    phone TEXT COLLATE NOCASE,
    zipcode TEXT COLLATE NOCASE
);

-- 거래명세서의 상품 줄
CREATE TABLE Tran_products (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    t_num INTEGER,
    p_name TEXT COLLATE NOCASE,
    p_standard TEXT COLLATE NOCASE,
    p_unit DOUBLE,
    p_stock DOUBLE,
    p_price DOUBLE,
    p_tax DOUBLE,
    p_punit TEXT COLLATE NOCASE,
    p_code TEXT COLLATE NOCASE
);

-- 사원
CREATE TABLE Users (
    num INTEGER PRIMARY KEY AUTOINCREMENT,
    ucode TEXT COLLATE NOCASE,
    upass TEXT COLLATE NOCASE,
    part_num INTEGER,
    uname TEXT COLLATE NOCASE,
    uphone TEXT COLLATE NOCASE,
    ucellphone TEXT COLLATE NOCASE,
    zipcode TEXT COLLATE NOCASE,
    uaddress1 TEXT COLLATE NOCASE,
    uaddress2 TEXT COLLATE NOCASE,
    uresno TEXT COLLATE NOCASE,
    udate DATETIME,
    act INTEGER,
    ulevel TEXT COLLATE NOCASE,
    ustatus TEXT COLLATE NOCASE,
    umemo TEXT COLLATE NOCASE
);

-- 첫 행: 스키마가 최신 판(10032)임을 적는다. 없으면 ChecK_db_version이 10000부터 ALTER를 다시 돌린다.
INSERT INTO Check_db (ver) VALUES (10032);

-- 첫 행: Admin은 읽고 UPDATE만 한다(accept_check, sms 설정).
INSERT INTO Admin (accept_check, sms_check_tax, sms_check_fax) VALUES ('0000000000', '0', '0');

-- 첫 행: 기말 마감은 Cash를 UPDATE만 한다(remake_cash와 같은 행).
INSERT INTO Cash (num, caremain) VALUES (1, 0);

-- 고정 입출금 항목 1에서 5: 어음과 카드 입출금이 i_num 1에서 5로 가리키고, 항목 검색은 num이 5보다 큰 것만 보인다.
INSERT INTO Item (num, icode, igname, iuname, itype, iuact, irelative) VALUES (1, '', '받을어음', '어음수취', 2, 2, 5);
INSERT INTO Item (num, icode, igname, iuname, itype, iuact, irelative) VALUES (2, '', '지급어음', '어음발행', 1, 4, 5);
INSERT INTO Item (num, icode, igname, iuname, itype, iuact, irelative) VALUES (3, '', '받을어음', '어음양도', 1, 3, 5);
INSERT INTO Item (num, icode, igname, iuname, itype, iuact, irelative) VALUES (4, '', '카드채권', '카드입금', 2, 2, 4);
INSERT INTO Item (num, icode, igname, iuname, itype, iuact, irelative) VALUES (5, '', '카드채무', '카드출금', 1, 4, 4);
