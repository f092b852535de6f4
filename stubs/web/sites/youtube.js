// Stand-in for YouTube's search: the videos of the data file ("youtube": [{id, title, channel,
// duration, views}]) whose title holds every word of search_query, in both result layouts that the
// parsers read (the ytd-video-renderer elements and the older div#results list).
"use strict";
const { escape, page } = require("../html");

const words = (text) => text.toLowerCase().split(/\s+/).filter(Boolean);

function handle(url, { data, self }) {
  if (url.pathname !== "/results") return null;
  const query = words(url.searchParams.get("search_query") || "");
  const videos = (data.youtube || []).filter((video) => query.every((word) => words(video.title).includes(word)));
  const thumbnail = (video) => `${self}/images/${video.id}-320x180.png`;
  const renderers = videos.map((video) => `
<ytd-video-renderer class="style-scope ytd-item-section-renderer">
  <ytd-thumbnail><a id="thumbnail" href="/watch?v=${escape(video.id)}"><yt-img-shadow><img src="${thumbnail(video)}" width="320"></yt-img-shadow>
    <ytd-thumbnail-overlay-time-status-renderer><span>${escape(video.duration)}</span></ytd-thumbnail-overlay-time-status-renderer></a></ytd-thumbnail>
  <div class="text-wrapper style-scope ytd-video-renderer"><h3><a href="/watch?v=${escape(video.id)}">${escape(video.title)}</a></h3>
    <ytd-video-meta-block><div id="metadata-line"><span>${escape(video.views)}</span><span>il y a 1 an</span></div></ytd-video-meta-block></div>
</ytd-video-renderer>`);
  const items = videos.map((video) => `
<li><div class="yt-lockup"><h3 class="yt-lockup-title "><a href="/watch?v=${escape(video.id)}">${escape(video.title)}</a></h3>
  <div class="yt-lockup-byline ">${escape(video.channel)}</div></div></li>`);
  return {
    body: page("YouTube", `<div id="contents">${renderers.join("")}</div>
<div id="results"><ol class="item-section">${items.join("")}</ol></div>`),
  };
}

module.exports = { hosts: ["www.youtube.com"], handle };
