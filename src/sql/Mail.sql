CREATE TABLE MailContactsGroup (ID INTEGER PRIMARY KEY, GroupName TEXT, SortID INTEGER, Type TEXT);

CREATE TABLE MailContacts (ID INTEGER PRIMARY KEY, GroupID INTEGER, DisplayName TEXT, Email TEXT, Phone TEXT);

CREATE TABLE MailBlackList (ID INTEGER PRIMARY KEY, Email TEXT);

CREATE TABLE MailInfo (ID INTEGER PRIMARY KEY, Box INTEGER, EmailFrom TEXT, EmailTo TEXT, EmailSubject TEXT, EmailBody TEXT, EmailAttach TEXT,
    IsReaded TEXT, IsReply TEXT, IsForward TEXT, IsAttach TEXT, UID TEXT, IntoTime TEXT, SendState TEXT, ErrorMsg TEXT);
