#!/usr/bin/env bash
# Builds everything and runs every test: installs Azurite (tools/azurite), starts its blob service
# on 127.0.0.1 for the blob provider's tests, and stops it when the tests end.
set -euo pipefail
cd "$(dirname "$0")"

npm ci --prefix tools/azurite --no-audit --no-fund --loglevel=error
data=$(mktemp -d)
tools/azurite/node_modules/.bin/azurite-blob --blobHost 127.0.0.1 --blobPort "${AZURITE_BLOB_PORT:-10000}" \
  --location "$data" --skipApiVersionCheck --silent &
azurite=$!
trap 'kill $azurite 2>/dev/null; wait $azurite 2>/dev/null; rm -rf "$data"' EXIT
export AZURITE_BLOB_ENDPOINT="http://127.0.0.1:${AZURITE_BLOB_PORT:-10000}/devstoreaccount1"

dotnet build Ixlevan.CMF.sln
dotnet test Ixlevan.CMF.sln --no-build | tee "$data/test.log"
awk '/^(Passed|Failed)!/ { gsub(",", ""); for (i = 1; i <= NF; i++) { if ($i == "Passed:") p += $(i + 1); if ($i == "Failed:") f += $(i + 1) } }
  END { printf "%d passed, %d failed\n", p, f }' "$data/test.log"
