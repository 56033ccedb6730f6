#!/usr/bin/env bash
# Stand-in for the Oracle server: Debian's MariaDB started in Oracle mode on 127.0.0.1:3306.
# Creates the database bfdb anew with db/schema.sql and the stand-in's own functions
# (stubs/functions.sql), the users that the settings name (APPUSER bfapp; bfpub and bfb2c, which
# SYSTEMINFO names for the systems "0" and "420", the sysid setting).
set -euo pipefail
cd "$(dirname "$0")/.."
if ! command -v mariadbd >/dev/null; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q mariadb-server
fi
mode=$(mariadb -uroot -N -e 'select @@sql_mode, @@lower_case_table_names' 2>/dev/null || true)
if [[ -n "$mode" && ( "$mode" != *ORACLE* || "$mode" != *1 ) ]]; then
  mariadb-admin -uroot shutdown
  while mariadb-admin -uroot ping >/dev/null 2>&1; do sleep 1; done
  mode=""
fi
if [ -z "$mode" ]; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  setsid mariadbd --user=mysql --bind-address=127.0.0.1 --port=3306 \
    --sql-mode=ORACLE --lower-case-table-names=1 >/tmp/mariadbd.log 2>&1 < /dev/null &
  for i in $(seq 60); do mariadb-admin -uroot ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb -uroot <<'SQL'
drop database if exists bfdb;
create database bfdb character set utf8mb4;
create user if not exists 'bfapp'@'%' identified by 'bfapp';
create user if not exists 'bfpub'@'%' identified by 'bfpub';
create user if not exists 'bfb2c'@'%' identified by 'bfb2c';
grant all on bfdb.* to 'bfapp'@'%';
grant all on bfdb.* to 'bfpub'@'%';
grant all on bfdb.* to 'bfb2c'@'%';
SQL
mariadb -uroot bfdb < db/schema.sql
mariadb -uroot bfdb < stubs/functions.sql
mariadb -uroot bfdb -e "insert into SYSTEMINFO (SYSID,MC,PWD) values ('0','bfpub','bfpub'),('420','bfb2c','bfb2c')"
