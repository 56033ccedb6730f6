#!/usr/bin/env bash
# Installs what the build and the tests need on a Debian machine, as far as it is missing:
# Mono (runs the net48 assemblies), the zh_CN.GBK locale (GetPYM and the zh-CN dates), and the
# database stand-in (stubs/db.sh: MariaDB in Oracle mode).
set -euo pipefail
cd "$(dirname "$0")"
missing=""
command -v mono >/dev/null || missing="$missing mono-devel"
command -v locale-gen >/dev/null || missing="$missing locales"
command -v mariadbd >/dev/null || missing="$missing mariadb-server"
if [ -n "$missing" ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
if ! locale -a | grep -qi '^zh_CN\.gbk$'; then
  grep -q '^zh_CN.GBK GBK' /etc/locale.gen || echo 'zh_CN.GBK GBK' >> /etc/locale.gen
  locale-gen
fi
bash stubs/db.sh
