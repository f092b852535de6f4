// Stand-in for IMDb: a film page of the data file ("pages": {url: {votes, reviews}}) with its
// vote count and its user-comments block ending in the "See all" link, and at <film>/reviews the
// list of its reviews (user, name, rating, date, text).
"use strict";
const { escape, page } = require("../html");

function handle(url, { data }) {
  const reviewList = url.pathname.endsWith("/reviews");
  const filmPath = reviewList ? url.pathname.slice(0, -"reviews".length) : url.pathname;
  const film = (data.pages || {})[`${url.origin}${filmPath}`];
  if (!film) return null;
  if (!reviewList) {
    return {
      body: page("IMDb", `<div class="ratings_wrapper"><span itemprop="ratingValue">8,0</span>/10
<span itemprop="ratingCount">${escape(film.votes)}</span></div>
<div class="user-comments"><a href="/user/ur0/">Featured review</a><a href="${escape(filmPath)}reviews">See all ${(film.reviews || []).length} user reviews</a></div>`),
    };
  }
  const reviews = (film.reviews || []).map((review) => `
<div class="lister-item mode-detail imdb-user-review">
  <span class="rating-other-user-rating"><span>${escape(review.rating)}</span><span class="point-scale">/10</span></span>
  <div class="display-name-date"><span class="display-name-link"><a href="/user/${escape(review.user)}/">${escape(review.name)}</a></span>
  <span class="review-date">${escape(review.date)}</span></div>
  ${review.text ? `<div class="content"><div class="text">${escape(review.text)}</div></div>` : ""}
</div>`);
  return {
    body: page("IMDb reviews", `<section class="article"><div class="lister"><div class="lister-list">${reviews.join("")}</div></div></section>`),
  };
}

module.exports = { hosts: ["www.imdb.com"], handle };
