DROP TABLE IF EXISTS cysalinPayee1;
CREATE TABLE cysalinPayee1 (
    cysalinPayeeNo1 NVARCHAR(16) NOT NULL,
    cysalinPayeeKind NCHAR(1) NOT NULL,
    cysalinYear INT,
    cysalinPayeeName NVARCHAR(100),
    cysalinPayeeRoleNo NVARCHAR(20),
    cysalinPayeePropertyNo NVARCHAR(20),
    cysalinCityID NVARCHAR(10),
    cysalinCityAreaNo NVARCHAR(10),
    CreateDate DATETIME,
    StopFlag NVARCHAR(1),
    StopDate DATETIME,
    PRIMARY KEY (cysalinPayeeKind, cysalinPayeeNo1)
);
DROP TABLE IF EXISTS mivoBex01;
CREATE TABLE mivoBex01 (
    SystemYear INT NOT NULL PRIMARY KEY,
    SystemNo INT NOT NULL
);
