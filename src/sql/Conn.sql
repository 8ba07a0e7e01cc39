CREATE TABLE DMS_User (ID INTEGER PRIMARY KEY, UserName TEXT UNIQUE, Password TEXT, RealName TEXT);

CREATE TABLE DMS_FileType (ID INTEGER PRIMARY KEY, TypeName TEXT);
INSERT INTO DMS_FileType (ID, TypeName) VALUES (1, '*.dwg'), (2, '*.xls;xlsx'), (3, '*.doc;docx'), (4, '*.日文本;gb'), (5, '*.zip;rar');

CREATE TABLE DMS_FileTran (ID INTEGER PRIMARY KEY, FileID INTEGER, FolderID INTEGER, FileName TEXT, FileSize REAL, FileMD5 TEXT, FilePath TEXT, LeftText TEXT, RightText TEXT, LocalMD5 TEXT);

CREATE TABLE DMS_Message (ID INTEGER PRIMARY KEY, UserID INTEGER, MsgText TEXT, MsgDate TEXT);
