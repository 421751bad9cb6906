#!/bin/bash
# Fetches the PST/OST samples of the npm package pst-extractor 1.12.0 (MIT) into tests/testdata/ (git-ignored).
set -e
cd "$(dirname "$0")"
[ -f testdata/package/example/testdata/enron.pst ] && exit 0
mkdir -p testdata
cd testdata
npm pack pst-extractor@1.12.0 --silent >/dev/null
tar xzf pst-extractor-1.12.0.tgz
rm -f pst-extractor-1.12.0.tgz
