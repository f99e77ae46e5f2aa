#!/usr/bin/env python3
"""Stand-in for the news portal's feed server: serves the files of this folder on 127.0.0.1 at the
port given, by the request's URL path (also when it is the http_proxy target, as in
http://api.news-portal.example/xml/win8/win8tile.xml?r=1), a missing file with 404, and logs each
request on standard error. Usage: python3 serve.py PORT"""
import functools
import http.server
import os
import sys
import urllib.parse


class FeedHandler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urllib.parse.urlsplit(path).path)


folder = os.path.dirname(os.path.abspath(__file__))
handler = functools.partial(FeedHandler, directory=folder)
http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), handler).serve_forever()
