-- The tables that the program reads and writes, in their plainest form: only the columns its SQL
-- names. Oracle's types; MariaDB in Oracle mode (the stand-in, stubs/db.sh) loads them as they are.

-- BFAPP: the systems' database users
create table SYSTEMINFO (SYSID varchar2(20) primary key, MC varchar2(64), PWD varchar2(64));

-- BFPUB: bill numbering, open bills under a message, change records of bills
create table BHZT (TBLNAME varchar2(64) primary key, REC_NUM number(10));
create table DJZT (MSGID varchar2(20), JLBH varchar2(20), ZT varchar2(64), DEPTID varchar2(20),
  CZYGRPID varchar2(20), FDBH varchar2(20), JYFLID varchar2(20));
create table INFOCHANGE (JLBH varchar2(20), CL_TYPE varchar2(10), MSGID varchar2(20), OLD_VALUE clob,
  NEW_VALUE clob, PERSON_ID varchar2(20), PERSON_NAME varchar2(64), BGSJ date);
create table PRINT_LOG (ID varchar2(20) primary key, JLBH varchar2(20), PERSON_ID varchar2(20), PRINT_TIME date);

-- B2C: the shop
create table B2C_PRODUCT (PRODUCTID varchar2(20) primary key, PRODUCTNAME varchar2(100), PRICE number(12,2), IMGURL varchar2(200));
create table B2C_SHOPCART (USERID varchar2(20), PRODUCTID varchar2(20), PRODUCTTYPE number(4),
  PRODUCTNUM number(10), SELFLAG number(1), primary key (USERID, PRODUCTID, PRODUCTTYPE));

-- settings, operators and their groups
create table BFCONFIG (JLBH varchar2(20) primary key, CUR_VAL varchar2(200));
create table XTCZYGRP (GROUPID varchar2(20), PERSON_ID varchar2(20));
create table RYXX (RYDM varchar2(20), PERSON_ID number(10), PERSON_NAME varchar2(64), LZRQ date, GXRQ date,
  PYM varchar2(20), DEPTID varchar2(20), WORK_TYPE varchar2(10));

-- property archive
create table WY_DPSXDEF (ID varchar2(20), MC varchar2(64), LX varchar2(10));
create table WY_DYLXDEF (ID varchar2(20), NAME varchar2(64), ZCTJBJ varchar2(10), MJLX varchar2(10), GLLX varchar2(10), DYLX varchar2(10));
create table HT (HTH varchar2(20), HTDM varchar2(20), GHDWDM varchar2(20), HTYXQ_START date, HTYXQ_END date,
  STATUS varchar2(10), SPZT varchar2(10), SHR number(10), SHRMC varchar2(64), SHSJ date);
create table WLDW (CODE varchar2(20), NAME varchar2(100));
create table WY_WLDW (CODE varchar2(20), WLDWYE number(14,2));
create table FKFS (CODE varchar2(10), NAME varchar2(64));
create table WY_WLDPDEF (WLDPID varchar2(20), WLDPDM varchar2(20), WLDPMC varchar2(100), XSDDID varchar2(20), DEPTID varchar2(20),
  YZSHDM varchar2(20), JZMJ number(12,2), JSMJ number(12,2), JYMJ number(12,2), RZJ number(12,2), ZSFS varchar2(10), CX varchar2(20),
  HX varchar2(20), DPLX varchar2(10), DYLX varchar2(10), ZYZT varchar2(10), STATUS varchar2(10), JYYY varchar2(100), QYRQ date,
  FDBH varchar2(20), PWLDPID varchar2(20), BZ varchar2(200), GTXS varchar2(10), SXRQ_START date, SXRQ_END date,
  SPZT varchar2(10), ZXR number(10), ZXRMC varchar2(64), ZXRQ date);
create table WY_WLDPITEM (HTH varchar2(20), INX number(6), SHOPID varchar2(20), WLDPID varchar2(20), KSRQ date, JSRQ date,
  ZJMJ number(12,2), WYMJ number(12,2));
create table WY_DPKYD (JLBH varchar2(20), STATUS varchar2(10), SPZT varchar2(10), SHR number(10), SHRMC varchar2(64), SHRQ date);

-- energy devices and fee items
create table WY_SFXMDEF (SFXMID number(10), SFXMMC varchar2(64), SFXMLB varchar2(10));
create table WY_NYJLSB (NYJLSBDM varchar2(20), NYJLSBMC varchar2(64), NYSFDJ number(12,4), SFXMID number(10));
create table CZYGROUP_SFXMQX (ID varchar2(20), SFXMID number(10));

-- sales categories, stores, departments and the permissions on them
create table FDDEF (FDBH varchar2(20), FDMC varchar2(64));
create table WY_XSDD (XSDDID varchar2(20), XSDDDM varchar2(20), XSDDMC varchar2(64), XSDDJC number(2), BJ_MJ varchar2(10),
  FDBH varchar2(20), XSDDBM varchar2(20));
create table XTCZY_XSDDQX (PERSON_ID varchar2(20), XSDDID varchar2(20));
create table CZYGROUP_XSDDQX (ID varchar2(20), XSDDID varchar2(20));
create table BM (DEPTID number(10), BMDM varchar2(20), DEPT_NAME varchar2(64), DEPT_TYPE number(2), BMJB number(2), FDBH varchar2(20),
  BMQC varchar2(200), MJBZ number(1), BJ_HSBM number(1), BJ_CGZX number(1));
create table XTCZY_BMQX (PERSON_ID varchar2(20), DEPTID number(10));
create table CZYGROUP_BMQX (ID varchar2(20), DEPTID number(10));
create table WY_SHOPITEM (HTH varchar2(20), DEPTID number(10));
create table SPFL (SPFLID varchar2(20), SPFL varchar2(20), NAME varchar2(64));
create table HT_SPFL (HTH varchar2(20), SPFL varchar2(20));
create table FRDEF (FRID varchar2(10), NAME varchar2(100));

-- stores' stock-keeping: payment methods, coupons, the shop's and the property's stores
create table SKFS (CODE varchar2(10), NAME varchar2(64));
create table YHQDEF (YHQID varchar2(20), YHQMC varchar2(64));
create table B2C_MDDY (MDID varchar2(20), MDMC varchar2(64), STATUS number(1));
create table WY_FDDEF (FDBH varchar2(20), FDMC varchar2(64), STATUS number(1));

-- cash desks, their network stations and their sales with the payments
create table SKT (SKTNO varchar2(10), GXSJ date, SKY varchar2(64));
create table STATION (STATION_ID varchar2(10), WKBS varchar2(64));
create table XSJL (SKTNO varchar2(10), JLBH varchar2(20), JZRQ date, JYSJ date);
create table XSJLM (SKTNO varchar2(10), JLBH varchar2(20), SKFS varchar2(10), SKJE number(14,2));

-- sales by department, goods and time slot of a day; goods with their category and brand
create table REAL_XS_BMSDHZ (JZRQ date, DEPTID number(10), SP_ID varchar2(20), XSSD1 number(4), XSSD2 number(4),
  XSJE number(14,2), XSBS number(10));
create table SPXX (SP_ID varchar2(20), SPFL varchar2(20), SB varchar2(20));
create table SPSB (SBID varchar2(20), NAME varchar2(64));
