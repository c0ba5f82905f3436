#!/usr/bin/env bash
# Cria (ou recria) o banco solrezo e carrega os scripts desta pasta, em ordem.
set -euo pipefail
cd "$(dirname "$0")"
BANCO=${BANCO:-solrezo}
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<SQL
DO \$\$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'solrezo') THEN
    CREATE ROLE solrezo LOGIN SUPERUSER PASSWORD 'solrezo';
  END IF;
END \$\$;
DROP DATABASE IF EXISTS $BANCO WITH (FORCE);
CREATE DATABASE $BANCO OWNER solrezo;
SQL
for f in *.sql; do
  [ -e "$f" ] || continue
  PGPASSWORD=solrezo psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U solrezo -d "$BANCO" -f "$f"
done
