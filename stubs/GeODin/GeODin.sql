-- Stand-in for the empty GeODin database. GeODin, the host program, owns these tables; this script holds
-- those that Drametix.GeODin reads and writes, with the columns its SQL and its readers use, and the system
-- rows that declare one object type per File.Importer.LayerStandard with its layer table and fields.
-- GeODin.csproj runs it with sqlite3 into GeODin_empty.mdb, the template the GeODin export copies; the Jet
-- stand-in (stubs/Jet) opens that file. Column types are Jet's as SQLite's provider reads them:
-- Text(n), Memo, SmallInt (Jet Integer), Int (Jet Long Integer), Double, DateTime.

-- Projects (Drametix.GeODin.Project)
CREATE TABLE LOCPRMGR (
  PRJ_ID    Text(10) NOT NULL PRIMARY KEY,
  PRJ_NAME  Text(255),
  PRJ_ALIAS Text(255),
  PRJ_TYPE  Text(1),
  PRJ_OPT   Int,
  PRJ_USER  Text(50),
  PRJ_DATE  DateTime,
  PRJ_PATH  Text(255)
);

-- Locations (GeodinLOCObject): LOCID counts per project, INVID = GeODinHelper.GetINVID(PRJ_ID, LOCID, LOCTYPE, 0)
CREATE TABLE GEODIN_LOC_LOCREG (
  PRJ_ID    Text(10) NOT NULL,
  LOCID     SmallInt NOT NULL,
  LOCTYPE   Text(50),
  INVID     Text(80),
  OPT_PARAM Int,
  XCOORD    Double,
  YCOORD    Double,
  ZCOORDB   Double,
  ZCOORDE   Double,
  SHORTNAME Text(50),
  LONGNAME  Text(255),
  PHYSFILE  Text(255),
  LOCKINFO  Text(255),
  PRIMARY KEY (PRJ_ID, LOCID)
);

-- Samples of a location (GeodinPRBObject): RECID counts per location
CREATE TABLE GEODIN_LOC_PRBREG (
  PRJ_ID  Text(10) NOT NULL,
  LOCID   SmallInt NOT NULL,
  RECID   SmallInt NOT NULL,
  INVID   Text(80),
  INVZBEG Double,
  INVZEND Double,
  INVNAME Text(255),
  PRIMARY KEY (PRJ_ID, LOCID, RECID)
);

-- Measurement register (GeodinMESObject, GeODinHelper.ReserveSMPID)
CREATE TABLE GEODIN_MES_MESREG (
  SMPID    Int NOT NULL PRIMARY KEY,
  INVID    Text(80),
  SMPNAME  Text(255),
  SMPDATE  DateTime,
  SMPTIME  Text(5),
  INV_TYPE Text(10),
  DAT_TYPE Text(10)
);

-- Links (GeODinHelper.GetMaxADCID)
CREATE TABLE GEODIN_ADC_ADCLINK (
  ADC_ID Int NOT NULL PRIMARY KEY
);

-- Installed object types (GeODinHelper.IsObjectTypeInstalled)
CREATE TABLE GEODIN_SYS_LOCTYPES (
  GEN_DESC Text(50) NOT NULL PRIMARY KEY
);

-- Tables of each object type
CREATE TABLE GEODIN_SYS_LOCTABS (
  GEN_DESC Text(50) NOT NULL,
  TAB_DESC Text(10) NOT NULL,
  PRIMARY KEY (GEN_DESC, TAB_DESC)
);

-- Table types; a table of type 1, 6, 8 or 9 gives its object type's INV_TYPE (GeODinHelper.LoadInvType)
-- and the GeODin export stores the object type's layers in GEODIN_LOC_<INV_TYPE>
CREATE TABLE GEODIN_SYS_LOCTABTY (
  TAB_DESC Text(10) NOT NULL PRIMARY KEY,
  TAB_TYPE SmallInt,
  INV_TYPE Text(10)
);

-- Field structure of the GEODIN_LOC_<TAB_DESC> tables; FIELD_UNIT is "metric_us@factor", e.g. m_ft@3.2808
-- (GeODinHelper.GetTableColumnsUnits, TableColumnInfo.GetTableColumns)
CREATE TABLE GEODIN_SYS_LOCSTRS (
  TAB_DESC   Text(10) NOT NULL,
  FIELD_NAME Text(20) NOT NULL,
  FIELD_TYPE Text(1),
  FIELD_LEN  SmallInt,
  FIELD_CNT  SmallInt,
  FIELD_DEC  SmallInt,
  FIELD_UNIT Text(50),
  FIELD_LONG Text(255),
  FIELD_GRP  Text(10),
  PRIMARY KEY (TAB_DESC, FIELD_NAME)
);

-- Field structure of the GEODIN_MES_* tables
CREATE TABLE GEODIN_SYS_MESSTRS (
  TAB_DESC   Text(10) NOT NULL,
  FIELD_NAME Text(20) NOT NULL,
  FIELD_TYPE Text(1),
  FIELD_LEN  SmallInt,
  FIELD_CNT  SmallInt,
  FIELD_DEC  SmallInt,
  FIELD_UNIT Text(50),
  FIELD_LONG Text(255),
  FIELD_GRP  Text(10),
  PRIMARY KEY (TAB_DESC, FIELD_NAME)
);

-- Field groups
CREATE TABLE GEODIN_SYS_STFGRP (
  FIELD_GRP Text(10) NOT NULL,
  GRP_NAME  Text(50),
  DAT_TYPE  Text(10),
  GRP_CNT   SmallInt
);

-- Layer tables, one per object type; a layer's INVID = GeODinHelper.GetINVID(PRJ_ID, LOCID, INV_TYPE, RECID)
CREATE TABLE GEODIN_LOC_BSG (
  PRJ_ID    Text(10) NOT NULL,
  LOCID     SmallInt NOT NULL,
  RECID     SmallInt NOT NULL,
  INVID     Text(80),
  GEOL_TOP  Double,
  GEOL_BASE Double,
  GEOL_DESC Memo,
  GEOL_LEG  Text(10),
  GEOL_GEOL Text(10),
  GEOL_GEO2 Text(10),
  GEOL_STAT Text(10),
  PRIMARY KEY (PRJ_ID, LOCID, RECID)
);
CREATE TABLE GEODIN_LOC_ENG (
  PRJ_ID    Text(10) NOT NULL,
  LOCID     SmallInt NOT NULL,
  RECID     SmallInt NOT NULL,
  INVID     Text(80),
  GEOL_TOP  Double,
  GEOL_BASE Double,
  GEOL_DESC Memo,
  GEOL_LEG  Text(10),
  GEOL_GEOL Text(10),
  GEOL_GEO2 Text(10),
  GEOL_STAT Text(10),
  PRIMARY KEY (PRJ_ID, LOCID, RECID)
);
CREATE TABLE GEODIN_LOC_ASG (
  PRJ_ID    Text(10) NOT NULL,
  LOCID     SmallInt NOT NULL,
  RECID     SmallInt NOT NULL,
  INVID     Text(80),
  GEOL_TOP  Double,
  GEOL_BASE Double,
  GEOL_DESC Memo,
  GEOL_LEG  Text(10),
  GEOL_GEOL Text(10),
  GEOL_GEO2 Text(10),
  GEOL_STAT Text(10),
  PRIMARY KEY (PRJ_ID, LOCID, RECID)
);

-- The object types of File.Importer.LayerStandard (its [Description]s)
INSERT INTO GEODIN_SYS_LOCTYPES (GEN_DESC) VALUES ('AGS_BS5930'), ('AGS_EN14688'), ('AGS_ASTM');
INSERT INTO GEODIN_SYS_LOCTABS (GEN_DESC, TAB_DESC) VALUES ('AGS_BS5930', 'BSG'), ('AGS_EN14688', 'ENG'), ('AGS_ASTM', 'ASG');
INSERT INTO GEODIN_SYS_LOCTABTY (TAB_DESC, TAB_TYPE, INV_TYPE) VALUES ('BSG', 1, 'BSG'), ('ENG', 1, 'ENG'), ('ASG', 1, 'ASG');

-- The fields of the layer tables
CREATE TEMP TABLE LAYER_FIELDS AS SELECT * FROM GEODIN_SYS_LOCSTRS WHERE 0;
INSERT INTO LAYER_FIELDS (FIELD_NAME, FIELD_TYPE, FIELD_LEN, FIELD_CNT, FIELD_DEC, FIELD_UNIT, FIELD_LONG) VALUES
  ('GEOL_TOP',  'N', 8,  1, 2, 'm_ft@3.2808', 'Depth to the top of the layer'),
  ('GEOL_BASE', 'N', 8,  2, 2, 'm_ft@3.2808', 'Depth to the base of the layer'),
  ('GEOL_DESC', 'M', 0,  3, 0, NULL, 'General description of the layer'),
  ('GEOL_LEG',  'C', 10, 4, 0, NULL, 'Legend code'),
  ('GEOL_GEOL', 'C', 10, 5, 0, NULL, 'Geology code'),
  ('GEOL_GEO2', 'C', 10, 6, 0, NULL, 'Second geology code'),
  ('GEOL_STAT', 'C', 10, 7, 0, NULL, 'Stratum reference');
INSERT INTO GEODIN_SYS_LOCSTRS (TAB_DESC, FIELD_NAME, FIELD_TYPE, FIELD_LEN, FIELD_CNT, FIELD_DEC, FIELD_UNIT, FIELD_LONG)
  SELECT T.TAB_DESC, F.FIELD_NAME, F.FIELD_TYPE, F.FIELD_LEN, F.FIELD_CNT, F.FIELD_DEC, F.FIELD_UNIT, F.FIELD_LONG
  FROM GEODIN_SYS_LOCTABTY T, LAYER_FIELDS F WHERE T.TAB_TYPE = 1;
