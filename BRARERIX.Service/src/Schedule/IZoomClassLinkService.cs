/*
 * Declares basic persistence for ZoomClassLink: fetch all or by int id, insert, update, delete,
 * and filter with a composable expression.
 */
namespace BRARERIX.Service.Schedule 
{
using System;
using System.Linq;
using BRARERIX.Entity.Schedule;
using System.Linq.Expressions;


public interface IZoomClassLinkService
{
	IQueryable<ZoomClassLink> GetAll();
	ZoomClassLink GetById(int id);
	void Insert(ZoomClassLink model);
	void Update(ZoomClassLink model);
	void Delete(ZoomClassLink model);
	IQueryable<ZoomClassLink> Search(Expression<Func<ZoomClassLink, bool>> predicate);
}
}
