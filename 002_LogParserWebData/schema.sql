CREATE TABLE EventLog (
  RowNumber INTEGER PRIMARY KEY AUTOINCREMENT,
  EventLog TEXT,
  RecordNumber INTEGER,
  TimeGenerated DATETIME,
  TimeWritten DATETIME,
  EventID INTEGER,
  EventType INTEGER,
  EventTypeName TEXT,
  EventCategory INTEGER,
  EventCategoryName TEXT,
  SourceName TEXT,
  Strings TEXT,
  ComputerName TEXT,
  SID TEXT,
  Message TEXT,
  Data TEXT,
  ProfileID_FK INTEGER
);
