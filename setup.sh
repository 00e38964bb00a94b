#!/usr/bin/env bash
# On a Debian machine, as root: installs what the build, the tests and the program need, starts PostgreSQL,
# creates the roles and the databases from their schemas, then builds and starts the API 115 stand-in.
# Safe to run twice.
set -eu
cd "$(dirname "$0")"

missing=""
for package in mono-complete xvfb xauth postgresql curl; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

pg_lsclusters -h | while read -r version cluster _; do pg_ctlcluster "$version" "$cluster" start 2>/dev/null || true; done
until runuser -u postgres -- psql -qc "select 1" >/dev/null 2>&1; do sleep 1; done

# database, its owner (password as in src/dm_medicinebill/App.config), its schema
create_database() {
    if ! runuser -u postgres -- psql -tAc "select 1 from pg_roles where rolname = '$2'" | grep -q 1; then
        runuser -u postgres -- psql -qc "create role $2 login password '$2'"
    fi
    if ! runuser -u postgres -- psql -tAc "select 1 from pg_database where datname = '$1'" | grep -q 1; then
        runuser -u postgres -- createdb -O "$2" "$1"
        PGPASSWORD="$2" psql -h localhost -U "$2" -d "$1" -v ON_ERROR_STOP=1 -qf "$3"
    fi
}
create_database duoc duoc src/dm_medicinebill/duoc.sql
create_database privetix report_user stubs/Api115Service/privetix.sql

dotnet build -v q stubs/Api115Service/Api115Service.csproj
pkill -f Api115Service.exe || true
nohup mono stubs/Api115Service/bin/Debug/net48/Api115Service.exe >/tmp/Api115Service.log 2>&1 &
api115=$(sed -n 's/.*key="api115" value="\([^"]*\)".*/\1/p' src/dm_medicinebill/App.config)
for _ in $(seq 30); do curl -sf "$api115/nghiemthu?thang=1&nam=2000" >/dev/null && break; sleep 1; done
