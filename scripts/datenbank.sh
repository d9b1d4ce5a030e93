#!/bin/sh
# Starts MariaDB (scripts/mariadb.sh) and creates the program's database GALLELIN from schema/*.sql
# when it does not exist yet. Then writes GALLELIN.config into the folder given as $1 (the program's
# folder) when it has none: server 127.0.0.1 with the port of GALLELIN_DB_PORT, user root, no password
# (stored encrypted, as the program stores it).
set -e
cd "$(dirname "$0")/.."
PORT=${GALLELIN_DB_PORT:-3316}
./scripts/mariadb.sh
if ! mariadb -uroot -h127.0.0.1 -P"$PORT" -e "USE GALLELIN" 2>/dev/null; then
	mariadb -uroot -h127.0.0.1 -P"$PORT" -e "CREATE DATABASE GALLELIN"
	cat schema/*.sql | mariadb -uroot -h127.0.0.1 -P"$PORT" --default-character-set=utf8mb4 --init-command="SET sql_mode='MSSQL'" GALLELIN
fi
if [ -n "$1" ] && [ ! -f "$1/GALLELIN.config" ]; then
	cat > "$1/GALLELIN.config" <<CONFIG
<configuration>
	<appSettings>
		<add key="Servername" value="127.0.0.1,$PORT" />
		<add key="Benutzername" value="root" />
		<add key="Passwort" value="qar4+trd+/g=" />
	</appSettings>
</configuration>
CONFIG
fi
