#!/usr/bin/env bash
# Starts the SQL Server replacement (stubs/SqlServer) on 127.0.0.1:14330 with the store database in
# data/, serving also as the head office on http://127.0.0.1:8090/ (database RMO; the store's
# Parameter_Pos.FWebServiceUrl by default), then the POS program (src/POS.ini points at that port).
# An optional T-SQL file (shop data such as cashiers and goods) is loaded into a new store database.
# Stops the server when POS exits.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/SqlServer -v q -nologo
dotnet build src -v q -nologo
mkdir -p data
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port 14330 --data data --script POS=db/schema.sql ${1:+--script POS=$1} \
    --script RMO=db/schema.sql --script RMO=db/headoffice.sql --http 8090 --rmo RMO &
server=$!
trap 'kill $server' EXIT
sleep 2
MONO_IOMAP=all mono src/bin/Debug/net48/POS.exe
