-- Stand-in for the postcode server's database (SQL Server, catalog zip_probe) that DBZIP's
-- road-name search reads: only the table and columns the program uses. stubs/SqlClient.cs makes
-- sqlserver.zip_probe.db (SQLite) from this file. It holds no addresses, so a search finds none.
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
