-- Stand-in for the postcode server's database (SQL Server, catalog zip_probe) that DBZIP's
-- road-name search reads: only the table and columns the program uses. stubs/SqlClient.cs makes
-- sqlserver.zip_probe.db (SQLite) from this file, with a handful of real road-name addresses.
CREATE TABLE zipcode (
    zipcode TEXT,
    si TEXT,
    gu TEXT,
    nm_doro TEXT,
    bldg1 TEXT,
    bldg2 TEXT,
    dong_bub TEXT,
    nm_bldg TEXT
);

INSERT INTO zipcode VALUES ('06236', '서울', '강남구', '테헤란로', '152', '', '역삼동', '강남파이낸스센터');
INSERT INTO zipcode VALUES ('04524', '서울', '중구', '세종대로', '110', '', '태평로1가', '서울특별시청');
INSERT INTO zipcode VALUES ('07233', '서울', '영등포구', '의사당대로', '1', '', '여의도동', '국회의사당');
