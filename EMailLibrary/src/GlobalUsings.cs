global using static EMailLibrary.PST.NDB.Structs.HeaderConstants;
